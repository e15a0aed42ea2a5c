/*
 * A minimal loading screen that shows itself when activated and prints progress as a whole
 * percentage.
 */
using UnityEngine;
using GALDETRO.UI;
using UnityEngine.UI;

namespace GALDETRO.DevTool
{
    public class GamePlayLoadingScreenTest : LoadingScreen
    {
        [SerializeField]
        private Text progressText;

        public override void Activate()
        {
            gameObject.SetActive(true);
        }

        public override void OnAdvancing(float progress)
        {
            // Progress is scaled and truncated: 0.456 shows "Loading: 45%".
            progressText.text = "Loading: " + ((int)(progress * 100)) + "%";
        }
    }
}
