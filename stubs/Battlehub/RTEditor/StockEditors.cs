// Stands in for the runtime-editor library's stock float, int and text editors.
using System;
using System.Globalization;
using TMPro;

namespace Battlehub.RTEditor
{
    /// <summary>Typed text that parses is stored; the end of the edit shows the stored value.</summary>
    public abstract class InputFieldEditor<T> : PropertyEditor<T>
    {
        public TMP_InputField m_input;

        protected override void AwakeOverride()
        {
            m_input.onValueChanged.AddListener(OnValueChanged);
            m_input.onEndEdit.AddListener(OnEndEdit);
        }

        protected abstract bool TryParse(string text, out T value);

        private void OnValueChanged(string text)
        {
            if (TryParse(text, out T value))
            {
                SetValue(value);
            }
        }

        private void OnEndEdit(string text)
        {
            SetInputField(GetValue());
            EndEdit();
        }

        protected override void SetInputField(T value) => m_input.SetTextWithoutNotify(Convert.ToString(value, FormatProvider));

        public void LinkedSetInputField(T value) => SetInputField(value);

        public void IncrementDecrement(T value)
        {
            SetInputField(value);
            EndEdit();
        }
    }

    public class FloatEditor : InputFieldEditor<float>
    {
        protected override bool TryParse(string text, out float value) => float.TryParse(text, NumberStyles.Any, FormatProvider, out value);
    }

    public class IntEditor : InputFieldEditor<int>
    {
        protected override bool TryParse(string text, out int value) => int.TryParse(text, NumberStyles.Integer, FormatProvider, out value);
    }

    public class StringEditor : InputFieldEditor<string>
    {
        protected override bool TryParse(string text, out string value)
        {
            value = text;
            return true;
        }
    }
}
