using UnityEngine;
using UnityEngine.SceneManagement;

namespace GALDETRO.DevTool
{
    /// <summary>
    /// Attach this to the MainMenuScene ONLY
    /// </summary>
    public class GameSettingChecker : MonoBehaviour
    {
    }
}
