/*
 * Angular acceleration editor that stores the entered number unchanged and shows it trimmed. The
 * label and the tooltip both use degrees per second squared, and no metric or imperial conversion
 * applies in either direction.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


using Battlehub.UIControls.TooltipControl;


namespace Battlehub.RTEditor
{
    public class AngularAccelerationFloatEditor : CustomFloatEditor
    {
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            MyAlwaysImperialValue = inputFieldValue;
        }

        public override void UpdateDisplayValue()
        {
            MyDisplayValue = MyAlwaysImperialValue.Trim();
        }

        public override void UpdateLabel()
        {
            UnitLabel.text = "°/s²";
        }

        public override void ShowTooltip()
        {
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "°/s²";
        }

        /// <summary>
        /// Both helpers return their argument unchanged, so the stored value and the displayed
        /// value are the same number.
        /// </summary>
        public float GetImperialValue(float currentValue) 
            => currentValue;

        public float GetDisplayValue(float imperialValue)
            => imperialValue;
    }

}
