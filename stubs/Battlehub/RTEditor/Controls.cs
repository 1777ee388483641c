// Stands in for the runtime-editor library's appearance, drag field, window descriptor and tooltip.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class RTEAppearance : MonoBehaviour
    {
        public Color PrimaryColor = Color.white;

        /// <summary>Colours every Graphic under the object, inactive ones included.</summary>
        public void ApplyColors(GameObject root)
        {
            foreach (Graphic graphic in root.GetComponentsInChildren<Graphic>())
            {
                graphic.color = PrimaryColor;
            }
        }
    }

    public class DragField : MonoBehaviour
    {
        public UnityEvent EndDrag = new UnityEvent();
    }

    public class WindowDescriptor { }
}

namespace Battlehub.UIControls.TooltipControl
{
    public class Tooltip : MonoBehaviour
    {
        public string Text { get; set; }
    }
}
