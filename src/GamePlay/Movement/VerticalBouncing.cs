/*
 * Bounces this object on a ground transform. Gravity is added to the velocity each frame. On
 * reaching or passing the ground height, the object is clamped to it and its velocity is reversed,
 * less a fixed 0.1, so each rebound leaves a little slower.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{

    public class VerticalBouncing : MonoBehaviour
    {
		#region Serialized members
		[SerializeField] private Transform ground = null;

        [SerializeField] private float gravity = -10; 
		#endregion

		private const float burnedOutVelocity = 0.1f;

		private float currentVelocity = 0;


        void Awake()
        {
            
        }
        

        void Update()
        {
			this.currentVelocity += Time.deltaTime * this.gravity;

            var currentPosition = this.transform.position;

            currentPosition.y += this.currentVelocity * Time.deltaTime;	

            if (currentPosition.y <= this.ground.position.y)
            {
                currentPosition.y = this.ground.position.y;

                this.currentVelocity *= -1;
				this.currentVelocity -= burnedOutVelocity;
            }

            this.transform.position = currentPosition;
        }
    }
}
