/*
 * Drives a Spine SkeletonAnimation on track 0 and reports back through callbacks supplied by the
 * caller. SetAnimation stores the name, loop flag, time scale and both callbacks, then resets the
 * skeleton and starts the animation. End and Event notifications from track 0 are passed on to
 * those stored callbacks. An empty name skips playback and reports completion at once.
 */
using UnityEngine;
using Spine.Unity;

namespace GALDETRO.Animation
{
	public class SpineAnimationController : AnimationController 
	{
		/// <summary>
		/// Assigned in the Inspector, or looked up on this GameObject by CacheComponents during
		/// Awake if left empty.
		/// </summary>
		[SerializeField]
		SkeletonAnimation skeletonAnimation;

		string animationName = string.Empty;
		float timeScale = 1.0f;
		System.Action finishCallback;
		System.Action<GaldetroEventParameter> eventCallback;
		bool loop;

		void Awake()
		{
			CacheComponents();
			ListenToSkeletonAnimation();
		}

		public override void SetAnimation(string animationName, bool loop, float timeScale, 
			System.Action finishCallback, System.Action<GaldetroEventParameter> eventCallback)
		{
			this.animationName = animationName;
			this.loop = loop;
			this.timeScale = timeScale;

			this.finishCallback = finishCallback;
			this.eventCallback = eventCallback;

			// Only an exactly empty string takes this path; a null name is not caught here and
			// goes on to the Spine call.
			if (animationName == string.Empty)
			{
				Debug.LogWarning("SpineAnimationController.SetAnimation: used an empty animationName.");
				InvokeFinishCallback();
				return;
			}

			SetAnimation();
		}

		void SetAnimation()
		{
			skeletonAnimation.Reset();
			skeletonAnimation.state.SetAnimation(0, animationName, loop);
			skeletonAnimation.state.TimeScale = timeScale;
			ListenToSkeletonAnimation();
		}

		void CacheComponents()
		{
			if (skeletonAnimation == null)
				skeletonAnimation = GetComponent<SkeletonAnimation>();
		}

		void ListenToSkeletonAnimation()
		{
			skeletonAnimation.state.Complete += State_Complete;
			skeletonAnimation.state.End += State_End;
			skeletonAnimation.state.Event += State_Event;
		}

		void State_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
		{
			// Events from other tracks are ignored, because this controller only plays on track 0.
			if (trackIndex == 0)
				InvokeEventCallback(e.Data);
		}

		void State_End (Spine.AnimationState state, int trackIndex)
		{
			if (trackIndex == 0)
				InvokeFinishCallback();
		}

		void State_Complete (Spine.AnimationState state, int trackIndex, int loopCount)
		{
		}

		/// <summary>
		/// Only the Spine event's name is copied into the GaldetroEventParameter. Nothing is called
		/// when no callback was given.
		/// </summary>
		void InvokeEventCallback (Spine.EventData spineEvenData)
		{
			if (eventCallback != null)
				eventCallback(new GaldetroEventParameter() {Name = spineEvenData.Name});
		}

		void InvokeFinishCallback ()
		{
			if (finishCallback != null)
				finishCallback.Invoke();
		}
	}
}
