/*
 * Declares an empty ScriptableObject type with no fields or members.
 */
using UnityEngine;

namespace GALDETRO.DevTool.Build
{
    public class ScenesBuildSetting : ScriptableObject
    {
    }
}
