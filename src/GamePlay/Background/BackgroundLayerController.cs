/*
 * Scrolls a row of background blocks sideways and recycles them so the row seems endless. Each
 * Scroll call shifts every block by the scaled delta, then checks only the current left-end block.
 * Once that block passes minLeftEndPositionX, it is moved one blockInterval to the right of the
 * right-end block, and the left-end index steps to the next block in list order, wrapping to 0.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.Background
{
    public class BackgroundLayerController : HorizontalRepeatedScroller
    {
        /// <summary>
        /// Index in blocks of the leftmost block. The list is treated as a ring that starts here.
        /// </summary>
        private int leftEndBlockId = 0;

        [SerializeField]
        private float scrollScale = 1.0f;
        [SerializeField]
        private float blockInterval = 5.0f;
        [SerializeField]
        private float minLeftEndPositionX = -10.0f;
        [SerializeField]
        [Tooltip("List block from left to right order")]
        private List<GameObject> blocks = new List<GameObject>();

        public override void Scroll(float deltaX)
        {
            TranslateBlocks(deltaX * scrollScale);
            UpdateLeftEndBlock();
        }

        private void TranslateBlocks(float deltaX)
        {
            for (int i = 0; i < blocks.Count; i++)
            {
                Vector3 position = blocks[i].transform.localPosition;
                position.x += deltaX;
                blocks[i].transform.localPosition = position;
            }
        }
        private void UpdateLeftEndBlock()
        {
            // Only one block is recycled per call, so a delta wider than one block interval leaves
            // other blocks past the limit until later calls.
            if (blocks[leftEndBlockId].transform.localPosition.x < minLeftEndPositionX)
            {
                PlaceLeftEndToTheRightEnd();
                leftEndBlockId = GetNextLeftEndBlockId();
            }
        }
        private void PlaceLeftEndToTheRightEnd()
        {
            int rightEndBlockId = GetRightEndBlockId();

            Vector3 position = blocks[leftEndBlockId].transform.localPosition;
            position.x = blocks[rightEndBlockId].transform.localPosition.x + blockInterval;
            blocks[leftEndBlockId].transform.localPosition = position;
        }
        private int GetRightEndBlockId()
        {
            // The right end is the block just before the left end in ring order. For example, with
            // 4 blocks and leftEndBlockId 2 the sum is 5, which wraps to 1.
            int result = (leftEndBlockId + blocks.Count - 1);
            if (result >= blocks.Count)
            {
                result -= blocks.Count;
            }
            return result;
        }
        private int GetNextLeftEndBlockId()
        {
            if (leftEndBlockId < blocks.Count - 1)
                return leftEndBlockId + 1;
            else
                return 0;
        }
    }
}
