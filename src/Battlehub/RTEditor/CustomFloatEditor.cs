/*
 * Provides a numeric inspector field that keeps its value in imperial units but shows and accepts
 * text in a unit chosen by a subclass. Typed text goes through OnValueChanged, which parses it,
 * converts it to imperial through UpdateMyAlwaysImperialValue and passes the result to SetValue.
 * SetInputField goes the other way: it derives the display value and rewrites the text, label and
 * tooltip. OnEndEdit and IncrementDecrement raise the userInputOccured flag, and the next
 * SetInputField fires OnEndEditAction once and clears the flag.
 */
using System;
using System.Globalization;
using System.Resources;

using UnityEngine;
using UnityEngine.UI;
using Battlehub.UIControls.TooltipControl;
using Sirenix.OdinInspector;
using TMPro;


namespace Battlehub.RTEditor
{
    public class CustomFloatEditor : ConvertablePropertyEditor<float>, ISelfValidator
    {

        [SerializeField]
        public TMP_InputField m_input = null;
        /// <summary>
        /// Invoked at most once per raised userInputOccured flag, and only from SetInputField.
        /// </summary>
        public Action OnEndEditAction = null;

        #region Control Variables 
        /// <summary>
        /// Value in imperial units. This is what goes to SetValue; myDisplayValue is only its
        /// converted form for the text field.
        /// </summary>
        protected float myAlwaysImperialValue;
        private float myDisplayValue;
        private bool userInputOccured = false;
        private TextMeshProUGUI unitLabel;
        private Tooltip tooltip;

        public float MyAlwaysImperialValue
        {
            get { return myAlwaysImperialValue; }
            set { myAlwaysImperialValue = value; }
        }

        public float MyDisplayValue
        {
            get { return myDisplayValue; }
            set { myDisplayValue = value; }
        }

        public bool UserInputOccured
        {
            get { return userInputOccured; }
        }

        public TextMeshProUGUI UnitLabel
        {
            // The cache is filled only when a label was found, so while none exists each access
            // searches the children again.
            get { return unitLabel ?? (unitLabel = TryGetUnitLabel()); }
            set { unitLabel = value; }
        }

        public bool Interactable
        {
            get { return m_input.interactable; }
            set { m_input.interactable = value; }
        }


        public Tooltip Tooltip 
        {
            // Adds a Tooltip component on first access. AwakeOverride sets its text, so the
            // component exists from Awake on.
            get { return tooltip ?? (tooltip = gameObject.AddComponent<Tooltip>()); }
            set { tooltip = value; }
        }
        #endregion



        #region MonoBehaviour



        protected override void AwakeOverride()
        {
            base.AwakeOverride();

            m_input.onValueChanged.AddListener(OnValueChanged);
            m_input.onEndEdit.AddListener(OnEndEdit);

            Tooltip.Text = "";
            UpdateLabel();
        }

        protected override void OnDestroyOverride()
        {
            base.OnDestroyOverride();

            if (m_input != null)
            {
                m_input.onValueChanged.RemoveListener(OnValueChanged);
                m_input.onEndEdit.RemoveListener(OnEndEdit);
            }
        }

        #endregion



        #region Behaviour Functions

        protected override void SetInputField(float value)
        {
            if(value != MyAlwaysImperialValue)
            {
                MyAlwaysImperialValue = value;
            }
            
            UpdateDisplayValue();
            m_input.text = MyDisplayValue.ToString();
            UpdateLabel();
            ShowTooltip();

            // The callback fires only after an edit raised the flag; calls to SetInputField that
            // did not raise it stay silent.
            if (userInputOccured)
            {
                if(OnEndEditAction != null)
                {
                    OnEndEditAction();
                }
                userInputOccured = false;
            }
                
        }

        protected virtual void OnValueChanged(string value)
        {
            float fieldValue;
            // Text that does not parse, such as a lone minus sign, is ignored. The base
            // UpdateMyAlwaysImperialValue does nothing, so without an override SetValue receives
            // the previous value.
            if (float.TryParse(value, NumberStyles.Any, FormatProvider, out fieldValue))
            {
                UpdateMyAlwaysImperialValue(fieldValue);
                SetValue(MyAlwaysImperialValue);
            }
        }

        protected virtual void OnEndEdit(string value)
        {
            // Compares text, not numbers: with 2.5 displayed, typing 2.50 still counts as user
            // input.
            if(MyDisplayValue.ToString() != value)
            {
                userInputOccured = true;
            }
          
            SetInputField(MyAlwaysImperialValue);
            EndEdit();
        }

        public void IncrementDecrement(float value)
        {
            // Takes the new value in display units, not a delta, converts it to imperial, flags it
            // as user input and writes it back so OnEndEditAction fires.
            UpdateMyAlwaysImperialValue(value);
            userInputOccured = true;
            SetInputField(MyAlwaysImperialValue);
            EndEdit();
        }

        protected virtual void OnEndDrag()
        {
            EndEdit();
        }


        public virtual void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            
        }

        public virtual void UpdateDisplayValue()
        {
            MyDisplayValue = MyAlwaysImperialValue;
        }

        public virtual void UpdateLabel()
        {
            
        }

        public virtual void ShowTooltip()
        {
            
        }
        #endregion

        #region ISelfValidator

        public void Validate(SelfValidationResult result)
        {
            // Reading UnitLabel here runs the child search, so the warning appears when no
            // matching child label exists.
            if(UnitLabel == null)
            {
                result.AddWarning("Unit label is not set.");
            }
        }
        #endregion

        #region helpers

        private TextMeshProUGUI TryGetUnitLabel()
        {
            // Unity's overloaded equality reports a destroyed component as null, so this returns
            // before transform is touched.
            if(this == null)
            {
                return null;
            }

            // Searches direct children only for "unit" in the lowercased name, then takes the
            // first TextMeshProUGUI in that child or below it.
            foreach (Transform child in transform)
            {
                if (child.name.ToLower().Contains("unit"))
                {
                    unitLabel = child.GetComponentInChildren<TextMeshProUGUI>();
                    return unitLabel;
                }
            }

            return null;
        }

        #endregion

    }
}
