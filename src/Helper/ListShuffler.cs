/*
 * Shuffles a list in place (Fisher–Yates), drawing from the engine's Random so a seeded run repeats.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.Helper
{
    public static class ListShuffler
    {
        public static void Shuffle(List<int> list)
        {
            for (int index = list.Count - 1; index > 0; index--)
            {
                // Max is excluded, so the swap partner is any of 0..index.
                int swapIndex = Random.Range(0, index + 1);

                int swapped = list[index];
                list[index] = list[swapIndex];
                list[swapIndex] = swapped;
            }
        }
    }
}
