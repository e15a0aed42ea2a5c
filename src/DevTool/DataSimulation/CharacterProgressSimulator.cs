/*
 * Declares an empty ScriptableObject type with no fields or members.
 */
using UnityEngine;

namespace GALDETRO.DevTool.DataSimulation
{
    public class CharacterProgressSimulator : ScriptableObject
    {

    }
}
