/*
 * Makes registered transforms follow target transforms. Each TransformBinder adds itself under one
 * of four binding targets through Current. Every Update copies the matching target's world
 * position onto each registered transform. Target transforms are read from the InteractiveItem
 * statics once, in Awake, so those statics must already be set then. Current must also be set
 * before any binder registers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay
{
	public class TransformBinderGlobal : MonoBehaviour
	{
		private static TransformBinderGlobal current = null;

		public static TransformBinderGlobal Current
		{
			get { return current; }
			private set { current = value; }
		}

		// Contains all binder transforms for each bind target.
		private Dictionary<TransformBindingTarget, List<Transform>> transformBinders =
			new Dictionary<TransformBindingTarget, List<Transform>>()
			{
				{TransformBindingTarget.PlayerTransform, new List<Transform>()},
				{TransformBindingTarget.PlayerWeakPoint, new List<Transform>()},
				{TransformBindingTarget.PowerupBar, new List<Transform>()},
				{TransformBindingTarget.RoadLine, new List<Transform>()},
			};

		/// <summary>
		/// References captured once in InitializeTargetTransforms; later changes to the
		/// InteractiveItem statics are not picked up here.
		/// </summary>
		private Dictionary<TransformBindingTarget, Transform> targetTransforms;

		private void Awake()
		{
			current = this;
			InitializeTargetTransforms();
			CheckDictinaries();
		}

		private void CheckDictinaries()
		{
		}

		private void InitializeTargetTransforms()
		{
			targetTransforms = new Dictionary<TransformBindingTarget, Transform>
			{
				{TransformBindingTarget.PlayerTransform, InteractiveItem.PlayerTransform},
				{TransformBindingTarget.PlayerWeakPoint, InteractiveItem.PlayerWeakPoint},
				{TransformBindingTarget.PowerupBar, InteractiveItem.PowerUpBar},
				{TransformBindingTarget.RoadLine, InteractiveItem.RoadLineTransform},
			};
		}

		public void AddTransform(Transform transformBinder, TransformBindingTarget bindingTarget)
		{
			// Only the four pre-seeded targets have lists; any other value throws
			// KeyNotFoundException.
			transformBinders[bindingTarget].Add(transformBinder);
		}

		private void Update()
		{
			BindAll();
		}


		private void BindAll()
		{
			foreach (var bindingTarget in transformBinders.Keys)
			{
				UpdateTransformForTarget(bindingTarget);
			}
		}

		private void UpdateTransformForTarget(TransformBindingTarget bindingTarget)
		{
			var transforms = transformBinders[bindingTarget];
			// Only position is copied; rotation and scale of the bound transforms are left alone.
			var position = targetTransforms[bindingTarget].position;

			// Walking backwards lets RemoveAt drop entries without shifting the ones not yet
			// visited; destroyed transforms compare equal to null under Unity's ==, so they are
			// pruned here.
			for (var i = transforms.Count - 1; i >= 0; i--)
			{
				if (transforms[i] == null)
				{
					transforms.RemoveAt(i);
				}
				else
					transforms[i].position = position;
			}
		}
	}
}
