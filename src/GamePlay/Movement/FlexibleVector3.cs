/*
 * A serializable vector with a switch for each axis: EffectiveVector returns the stored vector
 * with every inactive axis set to zero. Implicit conversions let it stand in for a Vector3.
 * Converting to a Vector3 gives the effective vector, while converting from one stores the vector
 * with all three axes active, so it behaves like the plain value.
 */
using System;
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    [Serializable]
    public class FlexibleVector3
    {
        [SerializeField] Vector3 originalVector;
        [SerializeField] bool activeX;
        [SerializeField] bool activeY;
        [SerializeField] bool activeZ;


        #region Properties

        public bool ActiveX { get => activeX; set => activeX = value; }
        public bool ActiveY { get => activeY; set => activeY = value; }
        public bool ActiveZ { get => activeZ; set => activeZ = value; }
        /// <summary>
        /// For example, an original of (2, 3, 4) with only X and Z active gives (2, 0, 4).
        /// </summary>
        public Vector3 EffectiveVector
        {
            get => new Vector3
            {
                x = ActiveX ? OriginalVector.x : 0,
                y = ActiveY ? OriginalVector.y : 0,
                z = ActiveZ ? OriginalVector.z : 0
            };
        }
        public Vector3 OriginalVector { get => originalVector; set => originalVector = value; }

        #endregion


        #region Public API

        public void SetActiveX(bool active)
        {
            ActiveX = active;
        }

        public void SetActiveY(bool active)
        {
            ActiveY = active;
        }

        public void SetActiveZ(bool active)
        {
            ActiveZ = active;
        }

        public void SetOriginalX(float value)
        {
            // The field is written directly because Vector3 is a struct: the property getter
            // returns a copy, so changing a component through it would not update the stored
            // value.
            originalVector.x = value;
        }

        public void SetOriginalY(float value)
        {
            originalVector.y = value;
        }

        public void SetOriginalZ(float value)
        {
            originalVector.z = value;
        }

        #endregion

        #region Operator overloading

        /// <summary>
        /// The conversion reads EffectiveVector on its argument, so converting a null reference
        /// throws.
        /// </summary>
        public static implicit operator Vector3(FlexibleVector3 x)
        {
            return x.EffectiveVector;
        }

        public static implicit operator FlexibleVector3(Vector3 v)
        {
            return new FlexibleVector3
            {
                OriginalVector = v,
                ActiveX = true,
                ActiveY = true,
                ActiveZ = true
            };
        }

        #endregion
    }
}
