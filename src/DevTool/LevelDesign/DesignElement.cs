using UnityEngine;

namespace GALDETRO.DevTool.LevelDesign
{
    /// <summary>
    /// This is used to identify an object that has been designed in a scene-rendered level design with unity editor.
    /// </summary>
    [DisallowMultipleComponent]
    public class DesignElement : MonoBehaviour
    {

    }
}
