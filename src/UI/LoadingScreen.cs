/*
 * Base of the screens shown while a scene loads. A loader instantiates the screen, calls Activate,
 * shows or hides it, and passes the load's progress, from 0 to 1, to OnAdvancing every frame.
 */
using UnityEngine;

namespace GALDETRO.UI
{
    public abstract class LoadingScreen : MonoBehaviour
    {
        public abstract void Activate();

        public abstract void OnAdvancing(float progress);
    }
}
