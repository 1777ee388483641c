// Stands in for TextMeshPro: its text, input field and drop-down components.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text { get; set; }
    }

    public class TMP_InputField : MonoBehaviour
    {
        public enum ContentType { Standard, IntegerNumber, DecimalNumber }

        private string m_text = "";

        /// <summary>Setting a new text raises onValueChanged; null reads as empty.</summary>
        public string text
        {
            get { return m_text; }
            set
            {
                if (m_text != (value ?? ""))
                {
                    SetTextWithoutNotify(value);
                    onValueChanged.Invoke(m_text);
                }
            }
        }

        public UnityEvent<string> onValueChanged { get; } = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit { get; } = new UnityEvent<string>();
        public UnityEvent<string> onSelect { get; } = new UnityEvent<string>();
        public UnityEvent<string> onDeselect { get; } = new UnityEvent<string>();
        public UnityEvent<TouchScreenKeyboard.Status> onTouchScreenKeyboardStatusChanged { get; } = new UnityEvent<TouchScreenKeyboard.Status>();
        public bool interactable { get; set; } = true;
        public ContentType contentType { get; set; }
        public Graphic placeholder { get; set; }

        public void SetTextWithoutNotify(string input) => m_text = input ?? "";
        public void Select() => onSelect.Invoke(m_text);

        /// <summary>The event system's loss of focus: the edit ends, then the field is deselected.</summary>
        public void OnDeselect(BaseEventData eventData)
        {
            // onEndEdit fires here even for a field that was never selected. TextMeshPro raises it
            // only while the field is being edited.
            onEndEdit.Invoke(m_text);
            onDeselect.Invoke(m_text);
        }
    }

    public class TMP_Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        private int m_value;

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

        /// <summary>Setting a different value raises onValueChanged.</summary>
        public int value
        {
            get { return m_value; }
            set
            {
                if (m_value != value)
                {
                    m_value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
