using UnityEngine;

namespace GALDETRO.DevTool.LevelDesign
{
    /// <summary>
    /// A watermark that displays a position to a gameobject's position in the editor only.
    /// </summary>
    public class PositionMark : MonoBehaviour
    {
    }
}
