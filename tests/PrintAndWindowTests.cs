/*
 * Builds a small UI hierarchy of regions, an image-backed layout and buttons, then switches
 * RDPrintManager into print mode and back. The checks cover which parts hide, how the view is
 * resized and where the on-screen print frame is boxed. A second group runs each window manager
 * type through the same override-and-lookup sequence to check that layouts come back by name
 * regardless of case.
 */
using System;
using Battlehub.RTEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrintAndWindowTests : HostTest
{
    /// <summary>
    /// Records the object passed to TakeScreenshot, so a click on the screenshot button can be
    /// traced back to the print manager.
    /// </summary>
    private class PrintPanel : MonoBehaviour
    {
        public GameObject sender;
        private void TakeScreenshot(GameObject from) => sender = from;
    }

    private readonly RDPrintManager manager;

    public PrintAndWindowTests()
    {
        Transform layout = new GameObject("Root Region", typeof(Image)).transform;
        Child("Region 2", layout);
        Transform region3 = Child("Region 3", layout, typeof(Image)).transform;
        Child("Toolbar", region3, typeof(RectTransform));
        // View is Region 3's child at index 1, the one the assertions read for the print-mode
        // size.
        Child("View", region3, typeof(RectTransform));
        Child("TakeScreenshotButton", layout, typeof(Image), typeof(Button));
        new GameObject("RiggingPrintPanel", typeof(PrintPanel));
        Child("ClosePrintPreviewButton", layout, typeof(Image), typeof(Button));
        manager = new GameObject("PrintManager").AddComponent<RDPrintManager>();
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void PrintModeHidesTheLayoutAndFramesTheScreenUntilClosed()
    {
        manager.SetPrintmode(true);
        Engine.Frame();

        // GameObject.Find skips inactive objects, so a null here means Region 2 was deactivated.
        Assert.Null(GameObject.Find("Region 2"));
        Assert.Equal(new Vector2(-2, 400), Find<Transform>("Region 3").GetChild(1).GetComponent<RectTransform>().sizeDelta);
        Assert.False(Find<Image>("Region 3").enabled || Find<Image>("Root Region").enabled);
        Assert.True(Find<Image>("TakeScreenshotButton").enabled && Find<Image>("ClosePrintPreviewButton").enabled);
        Assert.Equal(new[] { new Rect(536, 10, 848, 1060) }, GUI.boxes);

        Find<Button>("TakeScreenshotButton").OnPointerClick(null);
        Assert.Same(manager.gameObject, Find<PrintPanel>("RiggingPrintPanel").sender);

        Find<Button>("ClosePrintPreviewButton").OnPointerClick(null);
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Region 2"));
        Assert.Equal(new Vector2(-2, -2), Find<Transform>("Region 3").GetChild(1).GetComponent<RectTransform>().sizeDelta);
        Assert.True(Find<Image>("Region 3").enabled && Find<Image>("Root Region").enabled);
        Assert.False(Find<Image>("TakeScreenshotButton").enabled);
        Assert.Empty(GUI.boxes);
    }

    [Fact]
    public void OnATallScreenTheWidthLimitsTheFrame()
    {
        Screen.width = 800;
        Screen.height = 1200;
        manager.SetPrintmode(true);
        Engine.Frame();

        // With 800 by 1200 the width binds: 800 minus two 10-pixel margins gives 780, the 4:5
        // frame is then 975 tall, and centring leaves (1200 - 975) / 2 = 112.5 above it.
        Assert.Equal(new[] { new Rect(10, 112.5f, 780, 975) }, GUI.boxes);
    }

    [Theory]
    [InlineData(typeof(WindowManager3DLP), "IXTELIX_3DLPWindow", "ixtelix_3dlpsidewindow")]
    [InlineData(typeof(WindowManagerJobsiteDesigner), "IXTELIX_JOBSITEDESIGNERWINDOW")]
    [InlineData(typeof(WindowManagerLiftVision), "ixtelix_liftvisionwindow", "IXTELIX_LiftVisionSideWindow")]
    [InlineData(typeof(WindowManagerProductLauncher), "IXTELIX_PRODUCT_LAUNCHER", "ixtelix_news", "IXTELIX_Web_Tools")]
    public void WindowManagersGiveBackTheLayoutSetForANameInAnyCase(Type type, params string[] names)
    {
        // dynamic lets one body call OverrideWindow and GetWindowDescriptor on each of the four
        // manager types.
        dynamic windows = new GameObject("Windows").AddComponent(type);
        WindowDescriptor[] layouts = Array.ConvertAll(names, _ => new WindowDescriptor());
        for (int i = 0; i < names.Length; i++)
        {
            windows.OverrideWindow(names[i], layouts[i]);
        }
        windows.OverrideWindow("Console", new WindowDescriptor());

        for (int i = 0; i < names.Length; i++)
        {
            // Starting isDialog at true makes the next assertion prove that the lookup writes
            // false.
            bool isDialog = true;
            Assert.Same(layouts[i], windows.GetWindowDescriptor(names[i].ToUpperInvariant(), out isDialog));
            Assert.False(isDialog);
        }
        // Console was overridden too, yet these managers return no layout for it, and a null name
        // also yields null.
        Assert.Null(windows.GetWindowDescriptor("Console", out bool unknownIsDialog));
        Assert.Null(windows.GetWindowDescriptor(null, out bool nullIsDialog));
    }
}
