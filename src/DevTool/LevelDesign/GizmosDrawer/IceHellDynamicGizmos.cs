using UnityEngine;
using GALDETRO.GamePlay.MirrorMirror;

namespace GALDETRO.DevTool.LevelDesign.GizmosDrawer
{
    public class IceHellDynamicGizmos : MonoBehaviour
    {
        public void OnDrawGizmos()
        {
        }
    }
}
