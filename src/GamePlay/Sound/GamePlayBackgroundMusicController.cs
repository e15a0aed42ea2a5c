/*
 * Starts a random background track from the current game setting as soon as this object wakes.
 */
using UnityEngine;
using GALDETRO.Sound;

namespace GALDETRO.GamePlay.Sound
{
	public class GamePlayBackgroundMusicController : MonoBehaviour
	{
		private void Awake()
		{
			PlayActionPhaseMusic();
		}

		private void PlayActionPhaseMusic()
		{
			SoundManager.PlayBackground(GameSetting.CurrentSetting.GetRandomBackgroundMusic(), true);
		}
	}
}
