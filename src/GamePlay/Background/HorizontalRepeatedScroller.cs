/*
 * Base for components that scroll sideways by a horizontal delta; only one is allowed per object.
 */
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Background
{
    [DisallowMultipleComponent]
    public abstract class HorizontalRepeatedScroller : MonoBehaviour
    {
        public abstract void Scroll(float deltaX);
    }
}
