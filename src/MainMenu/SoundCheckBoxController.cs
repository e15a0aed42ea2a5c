/*
 * Keeps two toggles in step with SoundManager's background-music and effect flags. Setting content
 * copies the flags into the toggles, and each toggle's change handler writes its state back.
 */
using UnityEngine;
using UnityEngine.UI;
using GALDETRO.Sound;

namespace GALDETRO.MainMenu
{
    public class SoundCheckBoxController : GALDETRO.UI.ContentSetter
    {
        [SerializeField]
        private Toggle toggleBackgroundMusic;

        [SerializeField]
        private Toggle toggleEffectSound;

        protected override void OnSetContent()
        {
            // If the handlers below are wired to the toggles' value-changed events, setting isOn
            // here calls them, and they write the same values back.
            toggleBackgroundMusic.isOn = SoundManager.BackgroundOn;
            toggleEffectSound.isOn = SoundManager.EffectOn;
        }

        public void OnToggleBackgroundMusicChanged()
        {
            SoundManager.BackgroundOn = toggleBackgroundMusic.isOn;
        }

        public void OnToggleEffectSoundChanged()
        {
            SoundManager.EffectOn = toggleEffectSound.isOn;
        }
    }
}
