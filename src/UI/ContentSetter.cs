/*
 * Base of the components that fill a piece of UI from current values. The content is set each time
 * the component is enabled, so a menu or panel shows fresh values whenever it appears, and
 * SetContent sets it again on demand (ContentRefresher calls it).
 */
using UnityEngine;

namespace GALDETRO.UI
{
    public abstract class ContentSetter : MonoBehaviour
    {
        private void OnEnable()
        {
            SetContent();
        }

        public void SetContent()
        {
            OnSetContent();
        }

        protected abstract void OnSetContent();
    }
}
