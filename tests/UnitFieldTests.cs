/*
 * Checks the custom float editors that hold values in imperial units and show them in metric when
 * ExtensionMethods.IsMetric is set. Each case types into an editor's input, reads the value stored
 * on Target, ends the edit, and compares the shown text, unit label and imperial tooltip. Further
 * tests cover the end-of-edit callback, angle wrapping, pressure that switches between KPa and MPa
 * by size, an editor that stores meters instead, and validation of the unit label.
 */
using System;
using Battlehub.RTEditor;
using Sirenix.OdinInspector;
using Xunit;

public class UnitFieldTests : HostTest
{
    /// <summary>
    /// With IsMetric on, 10 typed in meters stores 32.8084 feet, and with it off the same 10 is
    /// stored as feet unchanged. AngleFloatEditor shows 45.4 as 45, and the two editors without
    /// units leave the label null and the tooltip empty.
    /// </summary>
    [Theory]
    [InlineData(typeof(FeetMetersFloatEditor), true, "10", 32.8084, "10", "m", "32.8084ft")]
    [InlineData(typeof(FeetMetersFloatEditor), false, "10", 10, "10", "ft", "10ft")]
    [InlineData(typeof(FPSMPSFloatEditor), true, "10", 32.8084, "10", "m/s", "32.8084ft/s")]
    [InlineData(typeof(FPSMPSFloatEditor), false, "10", 10, "10", "ft/s", "10ft/s")]
    [InlineData(typeof(InchCmFloatEditor), true, "2.54", 1, "2.54", "cm", "1in")]
    [InlineData(typeof(LbsTonsFloatEditor), true, "1", 2204.62, "1", "t", "2204.62lbs")]
    [InlineData(typeof(MphKphFloatEditor), true, "100", 62.1371, "99.9997", "kph", "62.1369mph")]
    [InlineData(typeof(PressureFloatEditor), true, "1", 145.038, "1", "MPa", "145.038psi")]
    [InlineData(typeof(PsfKpaFloatEditor), true, "1", 20.8854, "1", "KPa", "20.8854psf")]
    [InlineData(typeof(VariablePressureFloatEditor), false, "20", 20, "20", "psi", "20psi")]
    [InlineData(typeof(AngularSpeedFloatEditor), true, "12.5", 12.5, "12.5", "°/s", "12.5°/s")]
    [InlineData(typeof(AngularAccelerationFloatEditor), true, "3", 3, "3", "°/s²", "3°/s²")]
    [InlineData(typeof(AngleFloatEditor), true, "45.4", 45.4, "45", null, "")]
    [InlineData(typeof(NoUnitsFloatEditor), true, "7", 7, "7", null, "")]
    // Typing stores the imperial value; the end of the edit shows the trimmed display value, and
    // writing that text into the field stores it again, so 100 kph ends as 62.1369 mph.
    public void TypedValuesAreStoredImperialAndShownInTheUsersUnits(Type type, bool metric, string typed, double stored, string shown, string unit, string tooltip)
    {
        ExtensionMethods.IsMetric = metric;
        CustomFloatEditor editor = (CustomFloatEditor)EditorOf(type);
        Target target = new Target();
        editor.Init(new object[] { target }, Member("Value"), "Boom Length");

        editor.m_input.text = typed;
        Assert.Equal(stored, target.Value, 3);

        editor.m_input.OnDeselect(null);
        Assert.Equal(shown, editor.m_input.text);
        Assert.Equal("Boom Length", editor.Label.text);
        Assert.Equal(unit, editor.UnitLabel.text);
        Assert.Equal(tooltip, editor.Tooltip.Text);
    }

    [Fact]
    public void OnEndEditActionFollowsAUsersEditOnlyAndUnparsableTextIsIgnored()
    {
        FeetMetersFloatEditor editor = Editor<FeetMetersFloatEditor>();
        Target target = new Target { Value = 4 };
        int ended = 0;
        editor.OnEndEditAction = () => ended++;
        editor.Init(new object[] { target }, Member("Value"), "Height");
        Assert.Equal(0, ended);

        // A lone minus sign does not parse, so the stored 4 is untouched.
        editor.m_input.text = "-";
        Assert.Equal(4, target.Value);
        Type(editor.m_input, "6");
        Assert.Equal(1, ended);
        // Re-initialising and typing the same 6 leaves the callback count at 1 and the value at 6.
        editor.Init(new object[] { target }, Member("Value"), "Height");
        Type(editor.m_input, "6");
        Assert.Equal(1, ended);
        Assert.Equal(6, target.Value);
    }

    [Fact]
    public void ClampedAnglesWrapIntoOneTurn()
    {
        // The serialize callback turns on the private clampValues field for this editor.
        AngleFloatEditor editor = Editor<AngleFloatEditor>(serialize: e => UnityEngine.Engine.SetField(e, "clampValues", true));
        Target target = new Target();
        editor.Init(new object[] { target }, Member("Value"), "Slew");

        // -30 wraps to 330 and 370 wraps to 10, keeping angles within one turn.
        Type(editor.m_input, "-30");
        Assert.Equal(330, target.Value);
        Type(editor.m_input, "370");
        Assert.Equal(10, target.Value);
    }

    [Fact]
    public void VariablePressureShowsKPaOrMPaBySizeAndReadsInputInTheUnitShown()
    {
        ExtensionMethods.IsMetric = true;
        VariablePressureFloatEditor editor = Editor<VariablePressureFloatEditor>();
        Target target = new Target { Value = 20 };
        editor.Init(new object[] { target }, Member("Value"), "Pressure");
        // 20 psi is 20 / 145.038 = 0.138 MPa, shown to two places as 0.14.
        Assert.Equal("0.14", editor.m_input.text);
        Assert.Equal("MPa", editor.UnitLabel.text);

        // 0.01 MPa stores 1.45038 psi, and since that is only 10 KPa, the display drops to KPa.
        Type(editor.m_input, "0.01");
        Assert.Equal(1.45038, target.Value, 4);
        Assert.Equal("10", editor.m_input.text);
        Assert.Equal("KPa", editor.UnitLabel.text);

        // Input is now read as KPa: 20 KPa is 0.02 MPa, or 2.90076 psi, not 20 MPa.
        Type(editor.m_input, "20");
        Assert.Equal(2.90076, target.Value, 4);
    }

    [Fact]
    public void FloatWithStringLabelStoresMetersAndLeavesMixedValuesEmpty()
    {
        FloatWithStringLabelEditor editor = Editor<FloatWithStringLabelEditor>();
        Target target = new Target { Value = 3.048f };
        editor.Init(new object[] { target }, Member("Value"), "Reach");
        // With imperial display, the stored 3.048 m shows as 10 ft, and typing 20 stores 6.096 m.
        Assert.Equal("10", editor.MyInputField.text);

        Type(editor.MyInputField, "20");
        Assert.Equal(6.096, target.Value, 4);
        // In metric the typed 5 is stored as 5 meters unchanged.
        ExtensionMethods.IsMetric = true;
        Type(editor.MyInputField, "5");
        Assert.Equal(5, target.Value);
        Assert.Equal("5", editor.MyInputField.text);

        // Two targets with different values leave the field empty rather than showing either
        // value.
        editor.Init(new object[] { target, new Target { Value = 1 } }, Member("Value"), "Reach");
        Assert.Equal("", editor.MyInputField.text);
    }

    [Fact]
    public void ValidateWarnsOnlyWithoutAUnitChild()
    {
        SelfValidationResult without = new SelfValidationResult(), with = new SelfValidationResult();
        // unitChild: false builds the editor without a unit label child, the case that should
        // produce the warning.
        Editor<CustomFloatEditor>(unitChild: false).Validate(without);
        Editor<CustomFloatEditor>().Validate(with);

        Assert.Equal(new[] { "Unit label is not set." }, without.Warnings);
        Assert.Empty(with.Warnings);
    }
}
