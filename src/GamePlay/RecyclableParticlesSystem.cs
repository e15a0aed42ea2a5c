/*
 * Pooled particle effect that restarts its ParticleSystem, waits each frame until it stops
 * playing, then hides itself and returns to its pool. Play is the only entry point, and Pool must
 * be set before it finishes.
 */
using GALDETRO.Pooling;
using System.Collections;
using UnityEngine;

namespace GALDETRO.GamePlay
{
	[RequireComponent(typeof(ParticleSystem))]
	public class RecyclableParticlesSystem : RecyclableObject
	{
		private ParticleSystem particleSystem = null;


		private void CacheComponents()
		{
			particleSystem = GetComponent<ParticleSystem>();
		}

		public void Play()
		{
			CacheComponents();

			gameObject.SetActive(true);

			// Stopping before playing restarts an effect that is still running from its beginning.
			particleSystem.Stop();
			particleSystem.Play();

			StartCoroutine(WaitForParticleSystemToStop());
		}

		/// <summary>
		/// Polls isPlaying every frame, so a looping system would never reach FinishPlaying.
		/// </summary>
		private IEnumerator WaitForParticleSystemToStop()
		{
			while(particleSystem.isPlaying)
			{
				yield return null;
			}

			FinishPlaying();
		}

		private void FinishPlaying()
		{
			gameObject.SetActive(false);
			Pool.ReAddRecylableObject(this);
		}
	}
}
