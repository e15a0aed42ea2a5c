/*
 * Sets again the content of every active ContentSetter on this object and below it, for example the
 * map buttons after another map is selected. Inactive setters are left alone: they set their
 * content when they are enabled.
 */
using UnityEngine;

namespace GALDETRO.UI
{
    public class ContentRefresher : MonoBehaviour
    {
        public void Refresh()
        {
            foreach (ContentSetter contentSetter in GetComponentsInChildren<ContentSetter>())
            {
                contentSetter.SetContent();
            }
        }
    }
}
