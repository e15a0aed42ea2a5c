/*
 * Removes the subject by deactivating it, so it stays in the scene.
 */
using UnityEngine;
using GALDETRO.Pooling;


namespace GALDETRO.GamePlay
{
    public class DestroyerSimple : Destroyer
    {
        public override void StartDestroying()
        {
            SubjectGameObject.SetActive(false);
        }
    }
}
