/*
 * Sets the local y to amplitude times cos(angle). FixedUpdate moves the angle forward at 2π times
 * frequency radians per second and wraps it into [0, 2π). With the default frequency of 0, the
 * object just holds y at the amplitude.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{

    public class UpdownSmooth : MonoBehaviour
    {
	    [SerializeField] private float frequency = 0;
		[SerializeField] private float amplitude = 0.5f;

		private float currentAngle;
		private float angularSpeed;
	    
		void Start()
		{
			angularSpeed = frequency * Mathf.PI * 2;

			UpdatePosition();
		}

		void FixedUpdate()
		{
			currentAngle = Mathf.Repeat(currentAngle + angularSpeed * Time.deltaTime, 2 * Mathf.PI);
			UpdatePosition();
		}
		
		private void UpdatePosition()
		{
			var currentPosition = transform.localPosition;
            currentPosition.y = Mathf.Cos(currentAngle) * amplitude;
			transform.localPosition = currentPosition;
		}
    }
}
