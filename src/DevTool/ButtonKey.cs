/*
 * Lets a keyboard key press the UI Button on the same GameObject: each frame it checks the mapped
 * key and invokes the button's onClick listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GALDETRO.DevTool
{
    [RequireComponent(typeof(Button))]
    public class ButtonKey : MonoBehaviour
    {
        private Button button;
        [SerializeField]
        private KeyCode mappedKey = KeyCode.Q;

        [SerializeField]
        private bool triggerOnKeyUp = true;

        void Awake()
        {
            button = GetComponent<Button>();
        }

        void Update()
        {
            if (ShouldTrigger())
                button.onClick.Invoke();
        }

        bool ShouldTrigger()
        {
            // Key-up fires on release and key-down on press, so either mode gives one trigger per
            // press.
            if (triggerOnKeyUp)
                return Input.GetKeyUp(mappedKey);
            return Input.GetKeyDown(mappedKey);
        }

    }
}
