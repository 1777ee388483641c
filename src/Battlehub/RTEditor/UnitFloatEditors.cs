/*
 * Provides concrete unit editors for CustomFloatEditor. Each keeps the value in imperial units
 * and, when ExtensionMethods.IsMetric is set, converts typed values to imperial and stored values
 * back for display. Each also labels the field with the active unit and shows the imperial value
 * in the tooltip. The speed editors convert with their own factors, while the centimeter and
 * weight editors hand both directions to ExtensionMethods.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class FPSMPSFloatEditor : CustomFloatEditor
    {
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            MyAlwaysImperialValue = GetImperialValue(inputFieldValue).Trim();
        }
        public override void UpdateDisplayValue()
        {
            MyDisplayValue = GetDisplayValue(MyAlwaysImperialValue).Trim();
        }
        public override void UpdateLabel()
        {
            // Relies on UnitLabel having found a child label.
            UnitLabel.text = ExtensionMethods.IsMetric ? "m/s" : "ft/s";
        }
        public override void ShowTooltip()
        {
            // The tooltip always shows the imperial value, whichever unit is displayed.
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "ft/s";
        }

        public float GetImperialValue(float currentValue)
        {
            if (ExtensionMethods.IsMetric)
            {
                // In metric mode, 10 typed becomes 32.8084 stored.
                return currentValue * 3.28084f;
            }

            return currentValue;
        }

        public float GetDisplayValue(float imperialValue)
        {
            if (ExtensionMethods.IsMetric)
            {
                return imperialValue * ExtensionMethods.MetersPerFoot;
            }

            return imperialValue;
        }
    }
    /// <summary>
    /// Inches are stored; in metric mode the conversion to and from centimeters comes from
    /// ExtensionMethods.
    /// </summary>
    public class InchCmFloatEditor : CustomFloatEditor
    {
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            MyAlwaysImperialValue = inputFieldValue.ConvertIfCentimeters();
        }
        public override void UpdateDisplayValue()
        {
            MyDisplayValue = ExtensionMethods.ConvertMetricsCentimeters(MyAlwaysImperialValue, incrementIfNeccesary: false).Trim();
        }
        public override void UpdateLabel()
        {
            UnitLabel.text = ExtensionMethods.IsMetric ? "cm" : "in";
        }
        public override void ShowTooltip()
        {
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "in";
        }
    }
    /// <summary>
    /// The stored value is in pounds, as the tooltip suffix shows; the metric label is "t".
    /// </summary>
    public class LbsTonsFloatEditor : CustomFloatEditor
    {
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            MyAlwaysImperialValue = inputFieldValue.ConvertIfTons();
        }
        public override void UpdateDisplayValue()
        {
            MyDisplayValue = ExtensionMethods.ConvertWeight(MyAlwaysImperialValue, incrementIfNeccesary: false).Trim();
        }
        public override void UpdateLabel()
        {
            UnitLabel.text = ExtensionMethods.IsMetric ? "t" : "lbs";
        }
        public override void ShowTooltip()
        {
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "lbs";
        }
    }
    public class MphKphFloatEditor : CustomFloatEditor
    {
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            MyAlwaysImperialValue = GetImperialValue(inputFieldValue).Trim();
        }
        public override void UpdateDisplayValue()
        {
            MyDisplayValue = GetDisplayValue(MyAlwaysImperialValue).Trim();
        }
        public override void UpdateLabel()
        {
            UnitLabel.text = ExtensionMethods.IsMetric ? "kph" : "mph";
        }
        public override void ShowTooltip()
        {
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "mph";
        }

        public float GetImperialValue(float currentValue)
        {
            if (ExtensionMethods.IsMetric)
            {
                // In metric mode, 100 typed becomes 62.1371 stored, and GetDisplayValue turns that
                // back into about 100.0 (62.1371 × 1.60934).
                return currentValue * 0.621371f;
            }

            return currentValue;
        }

        public float GetDisplayValue(float imperialValue)
        {
            if (ExtensionMethods.IsMetric)
            {
                return imperialValue * 1.60934f;
            }

            return imperialValue;
        }
    }
    /// <summary>
    /// Passes values through unchanged. With no label update and the base ShowTooltip, the tooltip
    /// keeps the empty text set in AwakeOverride.
    /// </summary>
    public class NoUnitsFloatEditor : CustomFloatEditor
    {
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            MyAlwaysImperialValue = inputFieldValue;
        }
        public override void UpdateDisplayValue()
        {
            MyDisplayValue = MyAlwaysImperialValue;
        }
        public override void UpdateLabel()
        {
            return;
        }
    }
}
