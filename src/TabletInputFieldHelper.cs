/*
 * Once Init binds a property editor, a pointer press here opens the scene's TabletInputField for
 * that editor.
 */
using Battlehub.RTEditor;
using UnityEngine;
using UnityEngine.EventSystems;

public class TabletInputFieldHelper : MonoBehaviour, IPointerDownHandler
{
    PropertyEditor myPropertyEditor;

    public void Init(PropertyEditor propertyEditor)
    {
        BoxCollider col = gameObject.AddComponent<BoxCollider>();
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        col.size = new Vector3(rt.sizeDelta.x, rt.sizeDelta.y, 1);
        // The box is offset by minus half its size on both axes, so a 200 by 40 rect gives centre
        // (-100, -20), spanning x from -200 to 0 and y from -40 to 0.
        col.center = new Vector3(-(col.size.x * .5f), -(col.size.y * .5f), 0f);

        this.myPropertyEditor = propertyEditor;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (myPropertyEditor)
        {
            print("mouse down hit");
            FindObjectOfType<TabletInputField>().SetActive(myPropertyEditor);
        }
    }
}
