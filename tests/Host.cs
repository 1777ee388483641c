using System;
using System.Globalization;
using Battlehub.RTEditor;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins hold static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine with the main scene loaded, as the host would.</summary>
public abstract class HostTest
{
    public class Target
    {
        public float Value;
        public int Count;
        public string Text;
    }

    protected HostTest()
    {
        Engine.Reset();
        // Metric is switched off and the shared step is 5, the step FieldTests counts with, as in
        // 12 to 17.
        ExtensionMethods.IsMetric = false;
        A1ABHUtils.IncrementValue = 5f;
        // The invariant culture makes numbers format and parse the same on every machine, with a
        // period as the decimal mark.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.LoadScene("_RiggingDesigner");
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    protected static GameObject Child(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // SetParent takes the new object out of the active scene's root list and puts it under
        // parent, keeping its world position.
        go.transform.SetParent(parent);
        return go;
    }

    protected static System.Reflection.FieldInfo Member(string name) => typeof(Target).GetField(name);

    /// <summary>An editor object as its prefab holds it: label, input field with placeholder, and a unit label.</summary>
    protected static T Editor<T>(bool unitChild = true, Action<T> serialize = null) where T : PropertyEditor
    {
        GameObject root = new GameObject(typeof(T).Name);
        // The root stays inactive so that SetField and serialize can fill private fields such as
        // m_label and m_input before SetActive(true) wakes the editor's components.
        root.SetActive(false);
        TMP_InputField input = Child("Input", root.transform, typeof(RectTransform), typeof(TMP_InputField)).GetComponent<TMP_InputField>();
        input.placeholder = Child("Placeholder", input.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI label = Child("Label", root.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        if (unitChild)
        {
            Child("UnitLabel", root.transform, typeof(TextMeshProUGUI));
        }
        T editor = root.AddComponent<T>();
        Engine.SetField(editor, "m_label", label);
        Engine.SetField(editor, "m_input", input);
        serialize?.Invoke(editor);
        root.SetActive(true);
        return editor;
    }

    /// <summary>
    /// Editor&lt;T&gt; is found as a static non-public method and built for the given type. Both
    /// optional arguments are passed explicitly, because Invoke does not fill in defaults.
    /// </summary>
    protected static PropertyEditor EditorOf(Type type) =>
        (PropertyEditor)typeof(HostTest).GetMethod(nameof(Editor), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
            .MakeGenericMethod(type).Invoke(null, new object[] { true, null });

    /// <summary>
    /// Acts like a user edit: the text is set, then the deselect ends the edit, which is when the
    /// editors store the value.
    /// </summary>
    protected static void Type(TMP_InputField input, string text)
    {
        input.text = text;
        input.OnDeselect(null);
    }
}
