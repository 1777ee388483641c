// Stands in for the runtime-editor library's property-editor base: an inspector field bound to a
// field or property of one or more target objects.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class PropertyEditor : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI m_label = null;

        public TextMeshProUGUI Label => m_label;
        public TMP_InputField MyInputField => GetComponentInChildren<TMP_InputField>();
        public IncrementEditor LinkedIncrementEditor { get; set; }

        private void Awake()
        {
            AwakeOverride();
            // On a touch device a press on the field opens the tablet overlay.
            if (Input.touchSupported && MyInputField != null)
            {
                MyInputField.gameObject.AddComponent<TabletInputFieldHelper>().Init(this);
            }
        }

        private void OnDestroy()
        {
            OnDestroyOverride();
        }

        protected virtual void AwakeOverride() { }
        protected virtual void OnDestroyOverride() { }
    }

    public class PropertyEditor<T> : PropertyEditor
    {
        private object[] m_targets;
        private MemberInfo m_member;
        public Action m_endEditCallback;

        protected IFormatProvider FormatProvider => CultureInfo.CurrentCulture;

        /// <summary>Binds the editor, as the inspector does when it builds one, and shows the value.</summary>
        public void Init(object[] targets, MemberInfo member, string label)
        {
            m_targets = targets;
            m_member = member;
            if (Label != null)
            {
                Label.text = label;
            }
            SetInputField(GetValue());
        }

        public T GetValue() => Read(m_targets[0]);

        public bool HasMixedValues() => m_targets.Any(t => !Equals(Read(t), GetValue()));

        /// <summary>Writes into every target, or into the one at index.</summary>
        public void SetValue(T value, int index = -1)
        {
            foreach (object target in index < 0 ? m_targets : new[] { m_targets[index] })
            {
                if (m_member is FieldInfo field)
                {
                    field.SetValue(target, value);
                }
                else
                {
                    ((PropertyInfo)m_member).SetValue(target, value);
                }
            }
        }

        /// <summary>The stand-in keeps no undo record, so an edit has nothing to close.</summary>
        public void EndEdit() { }

        protected virtual void SetInputField(T value) { }

        private T Read(object target) =>
            (T)(m_member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)m_member).GetValue(target));
    }
}
