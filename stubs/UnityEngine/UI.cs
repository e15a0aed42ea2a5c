// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.EventSystems): Text, Image, Button, Toggle, EventTrigger as plain holders. Not the engine; only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Text : MonoBehaviour
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Color m_Color = Color.white;
        public string text { get => m_Text; set => m_Text = value ?? ""; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public void SetNativeSize()
        {
            if (m_Sprite != null && transform is RectTransform rt) rt.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : MonoBehaviour
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] bool m_Interactable = true;
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Toggle : MonoBehaviour
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

    public class BaseEventData { }

    /// <summary>
    /// Neither this class nor Button calls its listeners. In Unity the event system invokes an
    /// EventTrigger's matching entries and a Button's onClick on input; here they run only when
    /// code invokes them.
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }
        [SerializeField] List<Entry> m_Delegates = new List<Entry>();
        public List<Entry> triggers { get => m_Delegates; set => m_Delegates = value; }
    }
}
