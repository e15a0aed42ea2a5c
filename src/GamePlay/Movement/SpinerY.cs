/*
 * Rotates this GameObject about its own Y axis at a constant angular velocity in degrees per
 * second. SetDirection keeps the size of the speed and sets only its sign, negative for clockwise.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Movement 
{
	public class SpinerY : MonoBehaviour
	{

		#region Serialized members
		[SerializeField] [Tooltip("angle in Degree")] private float angularVelocity = 180;
		#endregion
     
	    void Update()
	    {
			transform.Rotate(new Vector3(0, angularVelocity * Time.deltaTime, 0));
		}

		public void SetDirection(bool clockwise)
		{
			if (clockwise)
				angularVelocity = -Mathf.Abs(angularVelocity);
			else
				angularVelocity = Mathf.Abs(angularVelocity);
		}
	}
}
