/*
 * A background built from child scroller layers: Initialize collects each direct child that has a
 * HorizontalRepeatedScroller, and Scroll passes the same delta to each layer. Awake hides the
 * object unless Activate has already set activeFlag, so activating it for the first time does not
 * immediately hide it again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GALDETRO.GamePlay.Background
{
    public class BackgroundController : HorizontalRepeatedScroller
    {
        List<HorizontalRepeatedScroller> backgroundLayers = new List<HorizontalRepeatedScroller>();

        private bool activeFlag;

        void Awake()
        {
            if (!activeFlag)
                gameObject.SetActive(false);
        }

        public void Activate()
        {
            activeFlag = true;
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            activeFlag = false;
            gameObject.SetActive(false);
        }

        public void Initialize()
        {
            GetBackgroundLayers();
        }

        /// <summary>
        /// Passes the delta unchanged to each collected layer. Nothing scrolls until Initialize has
        /// run.
        /// </summary>
        public override void Scroll(float deltaX)
        {
            foreach (HorizontalRepeatedScroller backgroundLayer in backgroundLayers)
            {
                backgroundLayer.Scroll(deltaX);
            }
        }

        void GetBackgroundLayers()
        {
            // Only direct children are searched, and a child without a scroller is skipped.
            foreach (Transform child in this.transform)
            {
                HorizontalRepeatedScroller backgroundLayer = child.GetComponent<HorizontalRepeatedScroller>();
                if (backgroundLayer != null)
                    backgroundLayers.Add(backgroundLayer);
            }
        }
    }
}
