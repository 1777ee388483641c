/*
 * A float property editor for pressure that keeps its value in MyAlwaysImperialValue. Typed input
 * goes through ConvertIfMPa before it is stored, and the shown text is built from that stored
 * value with ConvertPressure. The unit label reads MPa or psi depending on
 * ExtensionMethods.IsMetric.
 */
using Battlehub.UIControls;
using TMPro;

namespace Battlehub.RTEditor
{
    public class PressureFloatEditor : CustomFloatEditor
    {
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            MyAlwaysImperialValue = inputFieldValue.ConvertIfMPa();
        }

        public override void UpdateDisplayValue()
        {
            MyDisplayValue = MyAlwaysImperialValue.ConvertPressure().Trim();
        }

        public override void UpdateLabel()
        {
            UnitLabel.text = ExtensionMethods.IsMetric ? "MPa" : "psi";
        }

        public override void ShowTooltip()
        {
            // The tooltip always adds a psi suffix to the stored value, even when the label shows
            // MPa.
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "psi";
        }
    }
}
