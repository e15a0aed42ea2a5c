/*
 * An empty component that requires a GameInput on the same GameObject.
 */
using UnityEngine;
using GALDETRO.GamePlay;

namespace GALDETRO.DevTool
{
    [RequireComponent(typeof(GameInput))]
    public class KeyboardInput : MonoBehaviour
    {

    }
}
