/*
 * A float property editor for a pressure in psf or KPa, which keeps its value in
 * MyAlwaysImperialValue. Input is passed through ConvertIfKPa and the display through
 * ConvertPressureKPa. The label follows ExtensionMethods.IsMetric.
 */
using Battlehub.UIControls;
using TMPro;

namespace Battlehub.RTEditor
{
    public class PsfKpaFloatEditor : CustomFloatEditor
    {
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            // Passes true to ConvertIfKPa, where VariablePressureFloatEditor passes false for the
            // same call.
            MyAlwaysImperialValue = inputFieldValue.ConvertIfKPa(true);
        }

        public override void UpdateDisplayValue()
        {
            MyDisplayValue = MyAlwaysImperialValue.ConvertPressureKPa().Trim();
        }

        public override void UpdateLabel()
        {
            UnitLabel.text = ExtensionMethods.IsMetric ? "KPa" : "psf";
        }

        public override void ShowTooltip()
        {
            // The tooltip always uses a psf suffix, whatever the label shows.
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "psf";
        }
    }
}
