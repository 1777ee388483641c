/*
 * A pressure editor that stores psi and, in metric mode, shows either KPa or MPa depending on the
 * size of the value. The unit choice is made in UpdateDisplayValue and kept in showMPA.
 * UpdateLabel and the next input conversion both read that field, so the display must be updated
 * before those two run.
 */
using Battlehub.UIControls;
using System;
using TMPro;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class VariablePressureFloatEditor : CustomFloatEditor
    {
        /// <summary>
        /// Holds the unit chosen at the last display update. Typed metric input is read in that
        /// same unit.
        /// </summary>
        private bool showMPA = false;
        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            if (ExtensionMethods.IsMetric)
            {
                if (showMPA)
                {
                    MyAlwaysImperialValue = inputFieldValue.ConvertIfMPa();
                }
                else
                {
                    MyAlwaysImperialValue = inputFieldValue.ConvertIfKPa(false);
                }                
            }
            else
            {
                // In imperial mode the typed number is already psi and is stored unchanged.
                MyAlwaysImperialValue = inputFieldValue;
            }
        }

        public override void UpdateDisplayValue()
        {
            // psi is the base measurement unit & value
            if (ExtensionMethods.IsMetric)
            {
                int digitsAfterDecimalPt = 2;
               bool showingMPa = false;             
                // Uses the psi-to-kPa factor, so 20 psi gives 137.896 kPa.
                float kPaOrMPa = ConvertPressure(MyAlwaysImperialValue);

                // The thresholds are tested in kPa before any division. For example, 137.896
                // passes the >100 test, so it is shown in MPa with 2 decimals, and 5 kPa stays in
                // KPa with 2 decimals.
                if (kPaOrMPa > 100000)
                {
                    showingMPa = true;
                    digitsAfterDecimalPt = 0;
                }
                else if (kPaOrMPa > 10000)
                {
                    showingMPa = true;
                    digitsAfterDecimalPt = 1;
                }
                else if (kPaOrMPa > 100)
                {
                    showingMPa = true;
                    digitsAfterDecimalPt = 2;
                }
                else if (kPaOrMPa > 10)
                {
                    digitsAfterDecimalPt = 1;
                }
                else if (kPaOrMPa > 0.1)
                {
                    digitsAfterDecimalPt = 2;
                }
                else
                {
                    digitsAfterDecimalPt = 3;
                }
  
                if (showingMPa)
                {
                    // Converts kPa to MPa only after the decimal count has been fixed from the kPa
                    // size, so 137.896 becomes 0.137896.
                    kPaOrMPa = kPaOrMPa / 1000;
                }
                showMPA = showingMPa;
                // Rounds to the chosen number of decimals through a format string, then parses the
                // result back to a float. The 0.137896 MPa example becomes about 0.14.
                MyDisplayValue = float.Parse(string.Format("{0:F" + digitsAfterDecimalPt.ToString() + "}", kPaOrMPa.Trim()));
            }
            else
            {
                MyDisplayValue = MyAlwaysImperialValue.Trim();
            }
        }

        public override void UpdateLabel()
        {        
            // Relies on showMPA from the last UpdateDisplayValue call.
            if (ExtensionMethods.IsMetric)
            {
                if (showMPA)
                {
                    UnitLabel.text = "MPa";
                }
                else
                {
                    UnitLabel.text = "KPa";
                };               
            }
            else
            {
                UnitLabel.text = "psi";
            }
        }

        public override void ShowTooltip()
        {
            Tooltip.Text = MyAlwaysImperialValue.ToString() + "psi";
        }

        //  Pass in the base value (from psi), and this method will return the pressure value in the current measurement system
        public float ConvertPressure(float value)
        {
            if (!ExtensionMethods.IsMetric)
            {
                return value;
            }
            else
            {
                // 6.8948 is the kPa in one psi. Outside metric mode the value is returned
                // unchanged.
                return value *  6.8948f;
            }
        }    
    }
}
