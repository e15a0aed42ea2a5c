/*
 * Tracks a skill gauge from 0 to 1 that grows with coin hits and destroyed obstacles, and is reset
 * to 0 by Empty.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Progress
{
    public class SkillFillingProgress : MonoBehaviour
    {
        [SerializeField]
        private float fillingPerCoin = 0.01f;

        [SerializeField]
        private float fillingPerDestroyedObstacle = 0.01f;

        /// <summary>
        /// Filling happens only while this is 0; other code sets it through PreventFilling.
        /// </summary>
        private int preventFilling = 0;

        private float filling = 0.0f;

        public float Filling
        {
            get
            {
                return filling;
            }
        }
        public int PreventFilling
        {
            get
            {
                return preventFilling;
            }
            set
            {
                preventFilling = value;
            }
        }

        public void OnHitCoin(GaldetroEventParameter p)
        {
            Fill(fillingPerCoin);
        }

        public void OnDestroyObstacle()
        {
            Fill(fillingPerDestroyedObstacle);
            Debug.Log("Filled skill, final value: " + Filling);
        }

        private void Fill(float amount)
        {
            if (PreventFilling == 0)
            {
                filling += amount;
                // Clamped at 1; for example, 0.995 plus 0.01 stops at 1.0.
                if (filling > 1.0f)
                {
                    filling = 1.0f;
                }
            }
        }

        public void Empty()
        {
            filling = 0.0f;
        }
    }
}
