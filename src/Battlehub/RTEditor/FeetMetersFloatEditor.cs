/*
 * Length or speed editor whose stored value passes through ConvertIfMetric on input and through
 * ConvertMetrics before it is trimmed for display. The unit label follows
 * ExtensionMethods.IsMetric, and the tooltip always appends ft to the stored value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using Battlehub.UIControls.TooltipControl;

namespace Battlehub.RTEditor
{
    public class FeetMetersFloatEditor : CustomFloatEditor
    {
        /// <summary>
        /// When set, the label uses per-second units (m/s or ft/s) instead of m or ft.
        /// </summary>
        public bool showPerSecondLabel;

        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            MyAlwaysImperialValue = inputFieldValue.ConvertIfMetric(false);
        }

        public override void UpdateDisplayValue()
        {
            MyDisplayValue = MyAlwaysImperialValue
                .ConvertMetrics(false)
                .Trim();
        }

        public override void UpdateLabel()
        {
            if (showPerSecondLabel)
            {
                UnitLabel.text = ExtensionMethods.IsMetric ? "m/s" : "ft/s";
            }
            else
            {
                UnitLabel.text = ExtensionMethods.IsMetric ? "m" : "ft";
            }

        }

        public override void ShowTooltip()
        {
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "ft";
        }
    }
}
