/*
 * Holds one changeable velocity offset. A LinearMover adds the BoostVector of every LinearBoost in
 * its list to the velocity it moves by.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    public class LinearBoost
    {
        private Vector3 boostVector = Vector3.zero;

        public LinearBoost(Vector3 boostVector)
        {
            this.BoostVector = boostVector;
        }
    
        #region Public propoerties
        public Vector3 BoostVector
        {
            get { return boostVector; }
            set { boostVector = value; }
        }
        #endregion
         
    }
}
