/*
 * Builds a TabletInputField overlay and property editors with touch enabled, then presses an
 * editor's field to open the overlay. The checks are that the overlay copies the editor's label,
 * value and the appearance colour, blocks scene input after a few frames, and writes typed text
 * back into the editor and its target. Other tests check that CustomRuntimeSceneComponent keeps
 * its camera still under each move in a list of RuntimeSceneComponent calls, and that
 * OverlayCanvasSettings colours its image only once an RTEAppearance exists.
 */
using System;
using Battlehub.RTEditor;
using Battlehub.RTHandles;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TabletTests : HostTest
{
    private TabletInputField overlay;
    private RuntimeSceneComponent sceneComponent;

    private void BuildOverlay()
    {
        Input.touchSupported = true;
        new GameObject("Appearance").AddComponent<RTEAppearance>().PrimaryColor = new Color(0, 0, 1);
        sceneComponent = new GameObject("SceneView").AddComponent<RuntimeSceneComponent>();
        GameObject root = new GameObject("TabletOverlay");
        // Fields are assigned while the root is inactive, so the overlay's Awake and OnEnable run
        // only after the container, label and input field are set.
        root.SetActive(false);
        overlay = root.AddComponent<TabletInputField>();
        overlay.container = Child("Container", root.transform, typeof(Image));
        // The container starts hidden, and a press is what shows it.
        overlay.container.SetActive(false);
        overlay.labelWrapperLabel = Child("Label", overlay.container.transform, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        overlay.inputfield = Child("Input", overlay.container.transform, typeof(RectTransform), typeof(TMP_InputField)).GetComponent<TMP_InputField>();
        root.SetActive(true);
    }

    /// <summary>
    /// Opens the overlay the way a pointer press on the editor's input field does, through its
    /// TabletInputFieldHelper.
    /// </summary>
    private static void Press(PropertyEditor editor) =>
        editor.MyInputField.GetComponent<TabletInputFieldHelper>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData());

    [Fact]
    public void APressOpensTheOverlayWhoseKeystrokesWriteIntoTheEditor()
    {
        BuildOverlay();
        FloatEditor editor = Editor<FloatEditor>();
        Target target = new Target { Value = 3 };
        editor.Init(new object[] { target }, Member("Value"), "Boom Angle");

        Press(editor);
        Assert.True(overlay.container.activeSelf);
        Assert.Equal("Boom Angle", overlay.labelWrapperLabel.text);
        Assert.Equal("3", overlay.inputfield.text);
        Assert.Equal(new Color(0, 0, 1), overlay.container.GetComponent<Image>().color);
        // Scene input stays unblocked for four frames and is blocked from the fifth.
        Frames(4);
        Assert.False(sceneComponent.RuntimeSceneInput.BlockAllRuntimeSceneInput);
        Frames(1);
        Assert.True(sceneComponent.RuntimeSceneInput.BlockAllRuntimeSceneInput);

        overlay.inputfield.text = "12.5";
        Assert.Equal(12.5f, target.Value);
        Assert.Equal("12.5", editor.m_input.text);
        // Text that does not parse, and empty text, leave the stored 12.5 alone.
        overlay.inputfield.text = "abc";
        overlay.inputfield.text = "";
        Assert.Equal(12.5f, target.Value);

        // Deselecting the overlay's field hides it and releases the scene input.
        overlay.inputfield.OnDeselect(null);
        Assert.False(overlay.container.activeSelf);
        Assert.False(sceneComponent.RuntimeSceneInput.BlockAllRuntimeSceneInput);
    }

    [Fact]
    public void TheOverlayWritesTextAndWholeNumbersToo()
    {
        BuildOverlay();
        StringEditor text = Editor<StringEditor>();
        IntEditor count = Editor<IntEditor>();
        Target target = new Target();
        text.Init(new object[] { target }, Member("Text"), "Name");
        count.Init(new object[] { target }, Member("Count"), "Parts");

        Press(text);
        overlay.inputfield.text = "Hook";
        Press(count);
        overlay.inputfield.text = "4";
        // 4.5 is not a whole number, so the integer editor keeps 4.
        overlay.inputfield.text = "4.5";

        Assert.Equal("Hook", target.Text);
        Assert.Equal("Hook", text.m_input.text);
        Assert.Equal(4, target.Count);
        Assert.Equal("4", count.m_input.text);
    }

    [Fact]
    public void TheLockedSceneCameraStaysWhereTheLibrarysMoves()
    {
        Action<RuntimeSceneComponent>[] moves =
        {
            c => c.CameraPosition = new Vector3(1, 2, 3),
            c => c.SetCameraPositionAndPivot(new Vector3(1, 2, 3), Vector3.zero),
            c => c.Focus(),
            c => c.Focus(new Vector3(5, 0, 0), 2),
            c => c.Zoom(2, Quaternion.identity),
            c => c.Zoom(2, Quaternion.identity, 0.01f),
            c => c.Orbit(90, 0, 0),
            c => { c.BeginPan(Vector3.zero); c.Pan(new Vector3(1, 1, 0)); },
            c => c.FreeMove(new Vector2(0, 0), new Vector3(1, 0, 0), 1),
        };
        foreach (var move in moves)
        {
            // A fresh pair per move makes each move start from the same position, (0, 0, -10).
            RuntimeSceneComponent free = new GameObject("Free").AddComponent<RuntimeSceneComponent>();
            RuntimeSceneComponent locked = new GameObject("Locked").AddComponent<CustomRuntimeSceneComponent>();
            free.transform.position = locked.transform.position = new Vector3(0, 0, -10);

            move(free);
            move(locked);

            Assert.NotEqual(new Vector3(0, 0, -10), free.CameraPosition);
            Assert.Equal(new Vector3(0, 0, -10), locked.CameraPosition);
        }
    }

    [Fact]
    public void OverlayCanvasWaitsForAnAppearanceBeforeColouring()
    {
        GameObject canvas = new GameObject("OverlayCanvas", typeof(Image));
        canvas.AddComponent<OverlayCanvasSettings>().ApplyColors();
        Frames(3);
        new GameObject("Appearance").AddComponent<RTEAppearance>().PrimaryColor = new Color(1, 0, 0);
        // The appearance appeared after ApplyColors began waiting, so the image stays white until
        // the next frame picks it up.
        Assert.Equal(Color.white, canvas.GetComponent<Image>().color);

        Frames(1);
        Assert.Equal(new Color(1, 0, 0), canvas.GetComponent<Image>().color);
    }
}
