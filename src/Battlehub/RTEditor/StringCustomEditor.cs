/*
 * A string property editor on a TMP input field. Typing only raises a flag, and the value is
 * committed when editing ends. OnEndEdit stores the text, then writes the stored value back into
 * the field. That write-back fires OnEndEditAction once if the user typed since the last write.
 */
using Battlehub.UIControls;
using TMPro;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class StringCustomEditor : PropertyEditor<string>
    {
        [SerializeField]
        public TMP_InputField m_input;

        /// <summary>
        /// Set by any keystroke and cleared once OnEndEditAction has fired, so the action runs at
        /// most once per typed edit.
        /// </summary>
        private bool userInputOccured;

        public System.Action OnEndEditAction { get; set; }

        public bool Interactable
        {
            get { return m_input.interactable; }
            set { m_input.interactable = value; }
        }

        protected override void AwakeOverride()
        {
            base.AwakeOverride();
            m_input.onValueChanged.AddListener(OnValueChanged);
            m_input.onEndEdit.AddListener(OnEndEdit);

        }

        protected override void OnDestroyOverride()
        {
            base.OnDestroyOverride();
            // The input field may already be destroyed during teardown, so listeners are removed
            // only if it still exists.
            if(m_input != null)
            {
                m_input.onValueChanged.RemoveListener(OnValueChanged);
                m_input.onEndEdit.RemoveListener(OnEndEdit);
            }
        }

        protected override void SetInputField(string value)
        {
            bool showPlaceHolder = HasMixedValues();
            m_input.placeholder.gameObject.SetActive(showPlaceHolder);
            // SetTextWithoutNotify keeps this write from raising onValueChanged, which would set
            // userInputOccured again. Mixed values clear the text so the placeholder shows.
            m_input.SetTextWithoutNotify(showPlaceHolder ? null : value);
            // This also fires when the base class refreshes the field after typing, not only from
            // OnEndEdit.
            if (userInputOccured)
            {
                OnEndEditAction?.Invoke();
                userInputOccured = false;
            }

        }

        protected virtual void OnValueChanged(string value)
        {
            userInputOccured = true;
        }

        protected virtual void OnEndEdit(string value)
        {
            SetValue(value);
            // Writes back GetValue rather than the typed text, so the field shows what was
            // actually stored.
            SetInputField(GetValue());
            EndEdit();
        }

        protected virtual void OnEndDrag()
        {
            EndEdit();
        }
    }
}
