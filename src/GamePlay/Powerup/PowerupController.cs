/*
 * Base class for timed power-ups, driven by a frame-by-frame countdown. Activate sets the timer
 * and enables the component, and enabling starts the countdown coroutine. When the counter reaches
 * zero, Deactivate disables the component and calls the subclass hook. Subclasses supply OnActive
 * and OnDeactive, and may override OnAddMoreTime for renewals. An optional shared counter on
 * SkillFillingProgress is raised once per activation and lowered once per deactivation, so several
 * power-ups can block skill filling at once.
 */
using GALDETRO.GamePlay.Movement;
using GALDETRO.GamePlay.Progress;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.Powerup
{
	public abstract class PowerupController : MonoBehaviour
	{
		[SerializeField]
		private PowerupKind powerupKind;
		public PowerupKind PowerupKind
		{
			get { return powerupKind; }
		}

		[SerializeField]
		private bool preventSkillFilling = false;
		public bool PreventSkillFilling
		{
			get { return preventSkillFilling; }
		}

		[SerializeField]
		private SkillFillingProgress skillFillingProgress = null;
		public SkillFillingProgress SkillFillingProgress
		{
			get { return skillFillingProgress; }
		}


		private float timeCounter = 0.0f;
		public float TimeCounter
		{
			get { return timeCounter; }
			private set { timeCounter = value; }
		}


		private bool active = false;
		public bool Active
		{
			get { return active; }
			private set { active = value; }
		}


		/// <summary>
		/// Keeps an idle controller disabled so its subclass Update methods do not run before the
		/// first activation.
		/// </summary>
		public void Awake()
		{
			if (!Active)
			{
				enabled = false;
			}
		}

		/// <summary>
		/// Runs on every enable, which Activate triggers by setting enabled, so each activation
		/// gets one countdown coroutine.
		/// </summary>
		public void OnEnable()
		{
			StartCoroutine(TimeCounterUpdate());
		}

		/// <summary>
		/// A renewal only ever extends the time. With 3 s left, Activate(5) sets 5 s and calls
		/// OnAddMoreTime, while Activate(2) keeps 3 s and changes nothing.
		/// </summary>
		public void Activate(float duration)
		{
			if (Active)
			{
				if (duration > TimeCounter)
				{
					TimeCounter = duration;
					OnAddMoreTime();
				}

				return;
			}

			TimeCounter = duration;
			Active = true;
			enabled = true;

			IncreasePreventingSkillFilling();
			OnActive();
		}

		private void IncreasePreventingSkillFilling()
		{
			if (PreventSkillFilling)
			{
				SkillFillingProgress.PreventFilling++;
			}
		}

		private void DecreasePreventingSkillFilling()
		{
			if (PreventSkillFilling)
			{
				SkillFillingProgress.PreventFilling--;
			}
		}

		private void Deactivate()
		{
			TimeCounter = 0.0f;
			Active = false;
			enabled = false;

			DecreasePreventingSkillFilling();
			OnDeactive();
		}

		/// <summary>
		/// Only zeroes the counter, so the actual Deactivate and its hooks run on the coroutine's
		/// next frame.
		/// </summary>
		public void ForceDeactive()
		{
			if (Active)
			{
				TimeCounter = 0.0f;
			}			
		}

		protected abstract void OnActive();
		protected abstract void OnDeactive();

		private IEnumerator TimeCounterUpdate()
		{
			// Waits one frame first, so the counter set in Activate is not reduced in the same
			// frame it was started.
			yield return null;

			while (Active)
			{
				if (TimeCounter > 0.0f)
				{
					TimeCounter -= Time.deltaTime;

					if (TimeCounter <= 0)
					{
						TimeCounter = 0.0f;
					}
				}

				// A counter that is already zero also ends the power-up here, which is how a
				// ForceDeactive or an Activate(0) reaches Deactivate.
				if (TimeCounter == 0.0f && Active)
				{
					Deactivate();
				}

				yield return null;
			}
		}

		protected virtual void OnAddMoreTime()
		{
			
		}
	}
}
