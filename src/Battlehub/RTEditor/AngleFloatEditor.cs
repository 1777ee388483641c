/*
 * Angle editor that stores the typed number unchanged or, when clampValues is set, wraps it into
 * the range 0 up to but not including 360 before it is displayed.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Battlehub.UIControls.TooltipControl;

namespace Battlehub.RTEditor
{
    public class AngleFloatEditor : CustomFloatEditor
    {
        [SerializeField]
        private bool clampValues;

        public override void UpdateMyAlwaysImperialValue(float inputFieldValue)
        {
            if (clampValues)
            {
                // C# % keeps the sign of the dividend, so -30 % 360 gives -30 and the next step
                // adds 360 to make 330, while 370 becomes 10.
                MyAlwaysImperialValue = inputFieldValue % 360;
                
                if(MyAlwaysImperialValue < 0)
                {
                    MyAlwaysImperialValue += 360;
                }
            }
            else
            {
                MyAlwaysImperialValue = inputFieldValue;
            }
        }

        public override void UpdateDisplayValue()
        {
            MyDisplayValue = MyAlwaysImperialValue.TrimAll();
        }
    }
}
