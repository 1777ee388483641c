/*
 * Integer property editor backed by a TextMeshPro dropdown, where the selected option index is the
 * property value. Picking an option runs OnValueChanged, which writes the index through SetValue
 * and ends the edit. ManualUpdateValue, LinkedSetInputField and TrySetValue change the selection
 * from code. UpdateOptions replaces the option list, and GetCurrentOption reads the text at the
 * current index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;



namespace Battlehub.RTEditor
{
    public class DropDownEditor : PropertyEditor<int>
    {
        [SerializeField]
        public TMP_Dropdown m_input = null;

        protected override void AwakeOverride()
        {
            base.AwakeOverride();
            // The listener is added here and removed in OnDestroyOverride, which checks m_input
            // for null before removing it.
            m_input.onValueChanged.AddListener(OnValueChanged);
        }

        protected override void OnDestroyOverride()
        {
            base.OnDestroyOverride();

            if (m_input != null)
            {
                m_input.onValueChanged.RemoveListener(OnValueChanged);
            }
        }

        public void ManualUpdateValue(int value)
        {
            // Setting TMP_Dropdown.value to a different index raises onValueChanged, so this also
            // runs OnValueChanged and commits the edit.
            m_input.value = value;
        }
        protected override void SetInputField(int value)
        {
            m_input.value = value;
        }

        public void LinkedSetInputField(int value)
        {
            m_input.value = value;
        }

        protected virtual void OnValueChanged(int index)
        {
            m_input.value = index;
            SetValue(index);
            SetInputField(index);
            EndEdit();
        }

        public void UpdateOptions(List<string> values)
        {
            var newOptions = new List<TMP_Dropdown.OptionData>();

            for (int i = 0; i < values.Count; ++i)
            {
                newOptions.Add(new TMP_Dropdown.OptionData(values[i]));
            }

            // The whole list is replaced and m_input.value is not set here.
            m_input.options = newOptions;
        }


        public string GetCurrentOption()
        {
            // Indexing assumes m_input.value lies within options, so an empty option list makes
            // this throw.
            return m_input.options[m_input.value].text;
        }

        public void TrySetValue(float value)
        {
            // Matches on value.ToString() in the current culture. When no option matches,
            // FindIndex gives -1 and the selection is left as it is.
            int index = m_input.options.FindIndex((o) => o.text == value.ToString());
            if (index >= 0)
            {
                m_input.value = index;
            }
            return;
        }
    }
}
