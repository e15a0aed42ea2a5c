using UnityEngine;

namespace GALDETRO.DevTool.LevelDesign
{
    /// <summary>
    /// Displays a note text that we can type. Used to remind ourselves about some thought.
    /// </summary>
    public class GameDesignNote : MonoBehaviour
    {
    }
}
