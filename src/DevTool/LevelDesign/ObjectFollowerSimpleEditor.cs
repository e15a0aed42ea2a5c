/*
 * A subclass of ObjectFollower that adds no members of its own.
 */
using UnityEngine;
using GALDETRO.GamePlay.Movement;

namespace GALDETRO.DevTool.LevelDesign
{
    public class ObjectFollowerSimpleEditor : ObjectFollower
    {
    }
}
