/*
 * Float property editor that parses typed text with FormatProvider and passes it through ToMeters
 * before SetValue. Values written to the field go through FromMeters. Finishing a text edit
 * rewrites the field from the stored value and then commits. Ending a drag on the optional drag
 * field commits without rewriting the text.
 */
using System.Globalization;
using TMPro;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class FloatWithStringLabelEditor : ConvertablePropertyEditor<float>
    {
        [SerializeField]
        protected TMP_InputField m_input = null;
        [SerializeField]
        protected DragField m_dragField = null;


        protected override void AwakeOverride()
        {
            base.AwakeOverride();

            m_input.onValueChanged.AddListener(OnValueChanged);
            m_input.onEndEdit.AddListener(OnEndEdit);
            if (m_dragField != null)
            {
                m_dragField.EndDrag.AddListener(OnEndDrag);
            }
        }

        protected override void OnDestroyOverride()
        {
            base.OnDestroyOverride();

            if (m_input != null)
            {
                m_input.onValueChanged.RemoveListener(OnValueChanged);
                m_input.onEndEdit.RemoveListener(OnEndEdit);
            }
            if (m_dragField != null)
            {
                m_dragField.EndDrag.RemoveListener(OnEndDrag);
            }
        }

        protected override void SetInputField(float value)
        {
            // When HasMixedValues is true, the text is set to null so that no single number is
            // shown.
            m_input.text = HasMixedValues() ? null : FromMeters(value).ToString(FormatProvider);
        }

        protected virtual void OnValueChanged(string value)
        {
            float fieldValue;
            // NumberStyles.Any accepts signs, thousands separators, exponents and currency
            // symbols. Text that fails to parse, such as a lone minus sign, is ignored and the
            // last stored value remains.
            if (float.TryParse(value, NumberStyles.Any, FormatProvider, out fieldValue))
            {
                SetValue(ToMeters(fieldValue));
            }
        }

        protected virtual void OnEndEdit(string value)
        {
            // Rewriting the field from GetValue replaces unparsable leftover text with the last
            // accepted value before EndEdit commits.
            SetInputField(GetValue());
            EndEdit();
        }

        protected virtual void OnEndDrag()
        {
            EndEdit();
        }

    }
}
