/*
 * A component whose OnDrawGizmos hook exists but draws nothing.
 */
using UnityEngine;

namespace GALDETRO.DevTool.LevelDesign.GizmosDrawer
{
    public class IceHellDynamicGizmos : MonoBehaviour
    {
        public void OnDrawGizmos()
        {
        }
    }
}
