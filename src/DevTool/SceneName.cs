/*
 * An empty MonoBehaviour marked to run in edit mode as well.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.DevTool
{
    [ExecuteInEditMode]
    public class SceneName : MonoBehaviour
    {
    }
}
