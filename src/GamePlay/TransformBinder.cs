using UnityEngine;

namespace GALDETRO.GamePlay
{
	/// <summary>
	/// This will let its transform keep moving with another predefined transform
	/// </summary>
	[DisallowMultipleComponent]
	public class TransformBinder : MonoBehaviour
	{
		[SerializeField] private TransformBindingTarget targetBinding;

		public void Awake()
		{
			TransformBinderGlobal.Current.AddTransform(transform, targetBinding);
		}
	}
}
