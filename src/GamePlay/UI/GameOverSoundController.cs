/*
 * Plays the win or lose background music and effect for the game-over screen. In Story mode a run
 * without hitting the finish item counts as a loss, and every other mode counts as a win. Sound
 * can start on Awake or through PlaySound.
 */
using GALDETRO.GamePlay.UI.GameOverPanel;
using UnityEngine;
using GALDETRO.Sound;

namespace GALDETRO.GamePlay.UI
{
    public class GameOverSoundController : MonoBehaviour
    {
        [SerializeField, Header("Sound win")] private AudioClip winBackgroundMusic;
        [SerializeField] private AudioClip winEffectSound;
        [SerializeField, Header("Sound lose")] private AudioClip loseBackgroundMusic;
        [SerializeField] private AudioClip loseEffectSound;


        /// <summary>
        /// When false, sound plays only when PlaySound is called from outside.
        /// </summary>
        [Space] [SerializeField] private bool autoPlayAtAwake;

        private void Awake()
        {
            if (autoPlayAtAwake) PlaySound();
        }

        public void PlaySound()
        {
            if (IsWin())
            {
                PlaySound(winBackgroundMusic, winEffectSound);
            }
            else
            {
                PlaySound(loseBackgroundMusic, loseEffectSound);
            }
        }

        private void PlaySound(AudioClip background, AudioClip effect)
        {
            // Background music
            SoundManager.PlayBackground(background, false);
            
            // effect
            SoundManager.PlayEffect(effect, null);
        }

        /// <summary>
        /// Only a Story run without the finish item is a loss; Tutorial, Endless and Test always
        /// count as wins.
        /// </summary>
        private bool IsWin()
        {
            if (GameSetting.CurrentSetting.GameMode == GameMode.Story &&
                !GameController.Current.HitFinishItem) return false;
            return true;
        }
    }
}
