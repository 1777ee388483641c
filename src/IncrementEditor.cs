/*
 * Adds plus and minus buttons to a property editor's numeric field. On Start it finds the
 * PropertyEditor on itself or a parent, registers itself there, and wires both buttons. Each press
 * computes a signed step, and EditFields writes the stepped number through the float, int or
 * custom float editor on the PropertyEditor's GameObject. SetInteractable lets the owner enable or
 * disable both buttons together.
 */
using Battlehub.RTEditor;
using UnityEngine;
using UnityEngine.UI;

public class IncrementEditor : MonoBehaviour
{
    public PropertyEditor linkedEditor;

    public bool useSetValue = false;
    public float setValueAmount = 1f;
    [SerializeField] private Button m_incrementButton;
    [SerializeField] private Button m_decrementButton;

    private void Start()
    {
        linkedEditor = transform.GetComponentInParent<PropertyEditor>();
        if(linkedEditor != null)
        {
            linkedEditor.LinkedIncrementEditor = this;
        }
        if (m_incrementButton != null)
        {
            m_incrementButton.onClick.AddListener(Increment);
        }
        if (m_decrementButton != null)
        {
            m_decrementButton.onClick.AddListener(Decrement);
        }
    }

    void Increment()
    {
        // The step comes from setValueAmount when useSetValue is on, and otherwise from the shared
        // A1ABHUtils.IncrementValue, so changing that shared value changes every button still
        // using the default.
        EditFields(useSetValue ? setValueAmount : A1ABHUtils.IncrementValue);
    }

    void Decrement()
    {
        EditFields(useSetValue ? -setValueAmount : -A1ABHUtils.IncrementValue);
    }

    /// <summary>
    /// The step is applied to the text currently shown, not the stored value, so a half-typed entry
    /// is what gets stepped; text that is not a number, such as "" or "-", steps from 0. Only the
    /// first matching editor type is handled; other editor types ignore the press.
    /// </summary>
    public void EditFields(float _value)
    {
        // A locked input field blocks stepping, so read-only properties can't be changed through
        // the buttons either.
        if (!linkedEditor.MyInputField.interactable) return;

        FloatEditor floatEditor = linkedEditor.gameObject.GetComponent<FloatEditor>();
        if (floatEditor != null)
        {
            float newValue = (float.TryParse(linkedEditor.MyInputField.text, out float shown) ? shown : 0) + _value;
            // Example: the field shows "2.5" and the step is 5, so 7.5 is stored, and then the
            // end-edit callback runs and IncrementDecrement receives the same 7.5.
            floatEditor.SetValue(newValue, -1);
            if (floatEditor.m_endEditCallback != null)
            {
                floatEditor.m_endEditCallback();
            }
            floatEditor.IncrementDecrement(newValue);
            return;
        }

        IntEditor intEditor = linkedEditor.gameObject.GetComponent<IntEditor>();
        if (intEditor != null)
        {
            // The step is cast to int, which truncates it toward zero before adding, so a step of
            // 2.5 moves an int by 2 and a step of 0.5 leaves it unchanged.
            int newValue = (int.TryParse(linkedEditor.MyInputField.text, out int shown) ? shown : 0) + (int)_value;
            intEditor.SetValue(newValue, -1);
            if (intEditor.m_endEditCallback != null)
            {
                intEditor.m_endEditCallback();
            }
            intEditor.IncrementDecrement(newValue);
            return;
        }

        CustomFloatEditor customFloatEditor = linkedEditor.gameObject.GetComponent<CustomFloatEditor>();
        if (customFloatEditor != null)
        {
            float newValue = (float.TryParse(linkedEditor.MyInputField.text, out float shown) ? shown : 0) + _value;
            customFloatEditor.SetValue(newValue, -1);
            if (customFloatEditor.m_endEditCallback != null)
            {
                customFloatEditor.m_endEditCallback();
            }
            customFloatEditor.IncrementDecrement(newValue);
            return;
        }
    }

    public void SetInteractable(bool _value)
    {
        if (m_incrementButton != null)
        {
            m_incrementButton.interactable = _value;
        }
        if (m_decrementButton != null)
        {
            m_decrementButton.interactable = _value;
        }
    }
}
