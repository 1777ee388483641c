/*
 * Shows a large text field that edits a property editor's value on touch screens. SetActive binds
 * a PropertyEditor, copies its label, text and content type, shows the container and selects the
 * field a quarter second later. Selecting the field blocks runtime scene input. Each text change
 * is parsed and pushed into the bound editor. Deselection, or any keyboard status change, unblocks
 * scene input, hides the container and clears linkedEditor, the state that links these steps.
 */
using Battlehub.RTEditor;
using Battlehub.RTHandles;
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TabletInputField : MonoBehaviour
{
    public GameObject container;
    public TextMeshProUGUI labelWrapperLabel;
    public TMP_InputField inputfield;
    public TextMeshProUGUI unitLabel;

    public string keyboardText = "";
    TouchScreenKeyboard keyboard;

    public PropertyEditor linkedEditor;
    /// <summary>
    /// True from SetActive until one frame after the field is selected.
    /// </summary>
    public bool IsOpening { get; set; }

    public bool IsEditing { get; set; }

    public TMP_InputField savedInputfield;

    void Awake()
    {
        inputfield.onSelect.AddListener((x) => OnSelect());

        inputfield.onDeselect.AddListener((x) => OnDeselect());
        inputfield.onTouchScreenKeyboardStatusChanged.AddListener((x) => OnDeselect());

        inputfield.onValueChanged.AddListener((str) => EditFields());
    }

    public void SetActive(PropertyEditor _propertyEditor)
    {
        if (!IsOpening)
        {
            IsOpening = true;
        }

        FindObjectOfType<RTEAppearance>().ApplyColors(this.gameObject);
        
        container.SetActive(true);

        // Assigned before UpdateFields because setting inputfield.text raises onValueChanged,
        // which runs EditFields against linkedEditor.
        linkedEditor = _propertyEditor;

        inputfield.contentType = linkedEditor.MyInputField.contentType;

        UpdateFields(_propertyEditor);

        DelayFunction(() => { inputfield.Select(); },.25f);
    }

    public void UpdateFields(PropertyEditor _propertyEditor)
    {
        labelWrapperLabel.text = _propertyEditor.Label.text;

        inputfield.text = _propertyEditor.MyInputField.text;
    }

    public void OnSelect()
    {
        FindObjectOfType<RuntimeSceneComponent>().RuntimeSceneInput.BlockAllRuntimeSceneInput = true;

        DelayFunction(() => { IsOpening = false; },0f);
    }

    public void EditFields()
    {
        // Empty text writes nothing, so clearing the field leaves the property at its last value.
        if (String.IsNullOrEmpty(inputfield.text)) return;

        // Editors are tried in the order float, string, then int, and only the first one found is
        // written. Numeric text that doesn't parse, such as "-" or ".", is ignored until it does.
        FloatEditor floatEditor = linkedEditor.gameObject.GetComponent<FloatEditor>();
        if(floatEditor != null)
        {
            float floatValue;
            if (!float.TryParse(inputfield.text, out floatValue)) return;
            floatEditor.SetValue(floatValue,-1);
            floatEditor.LinkedSetInputField(floatValue);
            if(floatEditor.m_endEditCallback != null)
            {
                floatEditor.m_endEditCallback();
            }
            // After the value is stored, the editor's own input field raises onEndEdit with its
            // current text, as if the user had finished typing there.
            floatEditor.m_input.onEndEdit.Invoke(floatEditor.m_input.text);
            return;
        }

        StringEditor stringEditor = linkedEditor.gameObject.GetComponent<StringEditor>();
        if(stringEditor != null)
        {
            stringEditor.SetValue(inputfield.text,-1);
            if (stringEditor.m_endEditCallback != null)
            {
                stringEditor.m_endEditCallback();
            }
            stringEditor.m_input.onEndEdit.Invoke(stringEditor.m_input.text);
            return;
        }

        IntEditor intEditor = linkedEditor.gameObject.GetComponent<IntEditor>();
        if(intEditor != null)
        {
            int intValue;
            if (!int.TryParse(inputfield.text, out intValue)) return;
            intEditor.SetValue(intValue,-1);
            intEditor.LinkedSetInputField(intValue);
            if (intEditor.m_endEditCallback != null)
            {
                intEditor.m_endEditCallback();
            }
            intEditor.m_input.onEndEdit.Invoke(intEditor.m_input.text);
            return;
        }
    }

    public void OnDeselect()
    {
        A1ABHInput.LeftClick();

        FindObjectOfType<RuntimeSceneComponent>().RuntimeSceneInput.BlockAllRuntimeSceneInput = false;

        container.SetActive(false);
        linkedEditor = null;
    }

    public void DelayFunction(Action aFunctionToDelay, float aTime = 0f)
    {
        StartCoroutine(DoDelay(aFunctionToDelay, aTime));
    }

    IEnumerator DoDelay(Action aFunctionToDelay, float aTime)
    {
        // A positive time waits that many scaled seconds, and zero or less waits one frame, which
        // is how OnSelect puts off clearing IsOpening.
        if (aTime > 0.0f)
        {
            yield return new WaitForSeconds(aTime);
        }
        else
        {
            yield return null;
        }
        aFunctionToDelay();
    }
}
