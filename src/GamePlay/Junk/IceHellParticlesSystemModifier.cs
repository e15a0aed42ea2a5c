/*
 * Declares a component that requires a ParticleSystem and implements IRoadElementOptimizer, with
 * no members of its own.
 */
using GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation.Optimazation;
using UnityEngine;

namespace GALDETRO.GamePlay.Junk
{
    [RequireComponent(typeof(ParticleSystem))]
    public class IceHellParticlesSystemModifier : MonoBehaviour, IRoadElementOptimizer
    {
        
    }
}
