/*
 * An empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.DevTool
{
    public class PerformanceDisplay : MonoBehaviour
    {
    }
}
