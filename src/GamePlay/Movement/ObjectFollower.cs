/*
 * Base class for components that move a subject transform toward a target transform plus a
 * positionCorrection offset; subclasses perform the movement using Speed. The transform property
 * hides MonoBehaviour.transform so the subject can be another object's transform. Follow flags
 * work per axis: GetEffectiveTargetPosition keeps the subject's current coordinate on axes that
 * are not followed, and IsAtTarget ignores those axes. The correction can be captured from the
 * current offset, including automatically when the component is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Movement
{
    public abstract class ObjectFollower : MonoBehaviour
    {
        [SerializeField]
        [Header("Subject")]
        Transform subjectTransform = null;

        [Header("Target")]
        [SerializeField] Transform targetTransform = null;
        [SerializeField] bool calculatePositionCorrectionAtEnable = false;

        [SerializeField, Space]
        float speed;

        [SerializeField]
        [Header("Position Axes")]
        bool followPositonX = true;

        [SerializeField] bool followPositonY = true;
        [SerializeField] bool followPositonZ = true;

        [Header("Position Correction")]
        [SerializeField] Vector3 positionCorrection;



        #region Properties

        /// <summary>
        /// Every use of transform in this class and its subclasses goes through this property, so
        /// it moves subjectTransform when one is set and this object otherwise.
        /// </summary>
        public Transform transform
        {
            get
            {
                if (subjectTransform != null)
                {
                    return subjectTransform;
                }

                return gameObject.transform;
            }
            set
            {
                subjectTransform = value;
            }
        }
        public float Speed { get => speed; set => speed = value; }
        public Vector3 PositionCorrection { get => positionCorrection; set => positionCorrection = value; }
        public Transform TargetTransform { get => targetTransform; set => targetTransform = value; }
        public bool FollowPositonX { get => followPositonX; set => followPositonX = value; }
        public bool FollowPositonY { get => followPositonY; set => followPositonY = value; }
        public bool FollowPositonZ { get => followPositonZ; set => followPositonZ = value; }

        #endregion



        public bool IsAtTarget(float toleration = 0.01f)
        {
            Vector3 currentPosition = transform.position;
            // For example, with the target at (10, 0, 0), a correction of (0, 2, 0), the subject
            // at (10, 5, 0) and Y not followed, the y value becomes 2 and the subject counts as at
            // the target.
            Vector3 target = TargetTransform.position + PositionCorrection;

            if (!FollowPositonX)
            {
                currentPosition.x = target.x;
            }

            if (!FollowPositonY)
            {
                currentPosition.y = target.y;
            }

            if (!FollowPositonZ)
            {
                currentPosition.z = target.z;
            }

            return MovementHelper.EqualVectors(currentPosition, target, toleration);
        }

        /// Return a correction position following the follow flags
        protected Vector3 GetEffectiveTargetPosition()
        {
            // Unlike IsAtTarget, this method changes the target rather than the current position,
            // so the mover does not move along axes that are not followed.
            Vector3 effectiveTargetPosition = TargetTransform.position + positionCorrection;
            Vector3 currentPosition = transform.position;

            if (!FollowPositonX)
            {
                effectiveTargetPosition.x = currentPosition.x;
            }

            if (!FollowPositonY)
            {
                effectiveTargetPosition.y = currentPosition.y;
            }

            if (!FollowPositonZ)
            {
                effectiveTargetPosition.z = currentPosition.z;
            }

            return effectiveTargetPosition;
        }

        /// <summary>
        /// The subject's current offset from the target; storing it as the correction makes the
        /// target equal the subject's present position.
        /// </summary>
        public Vector3 CalculateCurrentPositionCorrection()
        {
            return transform.position - targetTransform.position;
        }

        public void SetPositionCorrectionX(float x)
        {
            positionCorrection.x = x;
        }

        protected void CalculatePositionCorrection()
        {
            // This method checks for a missing target before use, whereas
            // CalculateCurrentPositionCorrection dereferences targetTransform without any check.
            if (targetTransform == null)
            {
                throw new Exception("Not specify TargetTransform yet");
            }

            positionCorrection = CalculateCurrentPositionCorrection();
        }



        /// <summary>
        /// Protected rather than private so subclasses can call it from their own OnEnable, as
        /// ObjectFollowerCurvyPath does.
        /// </summary>
        protected void OnEnable()
        {
            if (calculatePositionCorrectionAtEnable)
            {
                CalculatePositionCorrection();
            }
        }
    }
}
