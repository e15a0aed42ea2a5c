using UnityEngine;
using UnityEngine.SceneManagement;
using GALDETRO.GamePlay;

namespace GALDETRO.DevTool
{
    /// <summary>
    /// Attach this to non-MainMenu scenes ONLY
    /// </summary>
    public class GameSettingSetter : MonoBehaviour
    {
    }
}
