/*
 * Tests the value editors, each built by the shared host helpers and bound by reflection to a
 * field of a Target. The tests cover stepper buttons that change a linked float or int editor, a
 * drop-down that stores an index, and a text field that stores its value when the edit ends. Each
 * test acts through button clicks, the input text or a deselect, then asserts what reached the
 * field and what the input shows. StepButtons builds the stepper while it is inactive, so that its
 * private button fields are set before the stepper wakes.
 */
using System;
using System.Collections.Generic;
using Battlehub.RTEditor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FieldTests : HostTest
{
    /// <summary>
    /// Adds a stepper child with plus and minus buttons under the editor. It stays inactive while
    /// SetField writes its private button fields, so AddComponent does not wake IncrementEditor
    /// early. SetActive(true) then wakes the whole subtree, and one Engine.Frame runs. useSetValue
    /// and amount give the stepper a step of its own in place of the shared one.
    /// </summary>
    private static (Button plus, Button minus) StepButtons(PropertyEditor editor, bool useSetValue = false, float amount = 1f)
    {
        GameObject stepper = Child("Stepper", editor.transform);
        stepper.SetActive(false);
        Button plus = Child("Plus", stepper.transform, typeof(Button)).GetComponent<Button>();
        Button minus = Child("Minus", stepper.transform, typeof(Button)).GetComponent<Button>();
        IncrementEditor increment = stepper.AddComponent<IncrementEditor>();
        increment.useSetValue = useSetValue;
        increment.setValueAmount = amount;
        Engine.SetField(increment, "m_incrementButton", plus);
        Engine.SetField(increment, "m_decrementButton", minus);
        stepper.SetActive(true);
        Engine.Frame();
        return (plus, minus);
    }

    /// <summary>
    /// The editor type is known only at run time, so Init is called by reflection. It gets one
    /// target, the Target field, and the member's name as the third argument.
    /// </summary>
    private static PropertyEditor Bound(Type type, Target target, string member)
    {
        PropertyEditor editor = EditorOf(type);
        type.GetMethod("Init").Invoke(editor, new object[] { new object[] { target }, Member(member), member });
        return editor;
    }

    [Theory]
    [InlineData(typeof(FloatEditor), "Value")]
    [InlineData(typeof(IntEditor), "Count")]
    [InlineData(typeof(NoUnitsFloatEditor), "Value")]
    public void PlusAndMinusStepTheLinkedEditorByTheSharedStep(Type type, string member)
    {
        Target target = new Target { Value = 12, Count = 12 };
        PropertyEditor editor = Bound(type, target, member);
        var (plus, minus) = StepButtons(editor);
        // Reads the field by reflection and converts it to double, so that float and int members
        // compare against the same numbers.
        Func<double> stored = () => Convert.ToDouble(Member(member).GetValue(target));

        // The shared step is 5, set by HostTest, so 12 goes to 17 here and two minus clicks then
        // bring it to 7.
        plus.OnPointerClick(null);
        Assert.Equal(17, stored());
        Assert.Equal("17", editor.MyInputField.text);
        minus.OnPointerClick(null);
        minus.OnPointerClick(null);
        Assert.Equal(7, stored());
        Assert.Equal("7", editor.MyInputField.text);

        // "-" does not parse as a number, and the test expects plus to give 5, the step counted
        // from 0 rather than from the stored 7.
        editor.MyInputField.text = "-";
        plus.OnPointerClick(null);
        Assert.Equal(5, stored());
    }

    [Fact]
    public void OwnAmountIsTruncatedOnIntsAndAFrozenFieldIgnoresTheButtons()
    {
        Target target = new Target { Count = 3 };
        PropertyEditor editor = Bound(typeof(IntEditor), target, "Count");
        var (plus, minus) = StepButtons(editor, useSetValue: true, amount: 2.7f);

        // With useSetValue the stepper's own 2.7 is used, and for an int it is truncated to 2, so
        // 3 becomes 5.
        plus.OnPointerClick(null);
        Assert.Equal(5, target.Count);
        // The test expects the stepper to ignore clicks while the linked input field is not
        // interactable.
        editor.MyInputField.interactable = false;
        minus.OnPointerClick(null);
        Assert.Equal(5, target.Count);

        editor.LinkedIncrementEditor.SetInteractable(false);
        Assert.False(plus.interactable || minus.interactable);
    }

    [Fact]
    public void DropDownStoresTheChosenIndexAndFindsOptionsByText()
    {
        GameObject root = new GameObject("Sling");
        // The root stays inactive until m_input is assigned, so the editor wakes with its dropdown
        // already in place.
        root.SetActive(false);
        DropDownEditor editor = root.AddComponent<DropDownEditor>();
        editor.m_input = Child("Dropdown", root.transform, typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>();
        root.SetActive(true);
        Target target = new Target();
        editor.Init(new object[] { target }, Member("Count"), "Legs");
        editor.UpdateOptions(new List<string> { "1", "2", "4" });

        // Choosing entry 2 stores the index 2 and not the option's text "4". TrySetValue(2f) then
        // looks up the option whose text is "2", which is at index 1.
        editor.m_input.value = 2;
        Assert.Equal(2, target.Count);
        Assert.Equal("4", editor.GetCurrentOption());
        editor.TrySetValue(2f);
        Assert.Equal(1, target.Count);

        // No option now reads "2", so Count keeps 1. Index 1 is past the single option, which is
        // why GetCurrentOption is expected to throw.
        editor.UpdateOptions(new List<string> { "3" });
        editor.TrySetValue(2f);
        Assert.Equal(1, target.Count);
        Assert.Throws<ArgumentOutOfRangeException>(() => editor.GetCurrentOption());
    }

    [Fact]
    public void TextFieldStoresAtTheEndOfAUsersEditAndRaisesItOnce()
    {
        StringCustomEditor editor = Editor<StringCustomEditor>();
        Target target = new Target { Text = "Crane A" };
        int ended = 0;
        editor.OnEndEditAction = () => ended++;
        editor.Init(new object[] { target }, Member("Text"), "Name");
        Assert.Equal("Crane A", editor.m_input.text);
        Assert.False(editor.m_input.placeholder.gameObject.activeSelf);

        // Typing alone stores nothing. The deselect ends the edit, stores the text and raises
        // OnEndEditAction once. A second deselect with no change raises nothing more.
        editor.m_input.text = "Crane B";
        Assert.Equal("Crane A", target.Text);
        editor.m_input.OnDeselect(null);
        Assert.Equal("Crane B", target.Text);
        Assert.Equal(1, ended);
        editor.m_input.OnDeselect(null);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void MixedTextShowsThePlaceholder()
    {
        StringCustomEditor editor = Editor<StringCustomEditor>();
        editor.Init(new object[] { new Target { Text = "a" }, new Target { Text = "b" } }, Member("Text"), "Name");

        // The two targets hold different texts, so the input is expected to stay empty and show
        // its placeholder.
        Assert.Equal("", editor.m_input.text);
        Assert.True(editor.m_input.placeholder.gameObject.activeSelf);
    }
}
