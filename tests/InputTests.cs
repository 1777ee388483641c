/*
 * Drives a faked Unity Input through press, release, mouse-axis and touch states and checks how
 * A1ABHInput reads left clicks, right clicks and the multi-select key.
 */
using UnityEngine;
using Xunit;

public class InputTests : HostTest
{
    [Fact]
    public void AClickIsSeenOnItsPressAndReleaseFramesOnly()
    {
        Input.mousePressed[0] = true;
        Assert.True(A1ABHInput.LeftClick());
        Assert.False(A1ABHInput.LeftClickNotActive());
        // After a frame the press is no longer new, so LeftClick and LeftClickNotActive swap their
        // answers.
        Engine.Frame();
        Assert.False(A1ABHInput.LeftClick());
        Assert.True(A1ABHInput.LeftClickNotActive());

        Input.mouseReleased[0] = true;
        Assert.True(A1ABHInput.LeftClickEnd_NoDrag());
        // A vertical mouse move on the release frame still ends the click but counts as a drag.
        Input.axes["Mouse Y"] = 2f;
        Assert.True(A1ABHInput.LeftClickEnd());
        Assert.False(A1ABHInput.LeftClickEnd_NoDrag());
    }

    [Fact]
    public void RightClickComesFromTheMouseOrFromTheFirstOfTwoTouchesBeginning()
    {
        Input.mousePressed[1] = true;
        Assert.True(A1ABHInput.RightClick());

        Input.touchSupported = true;
        // Once touch is supported, the held mouse button no longer gives a right click, and two
        // touches are needed.
        Assert.False(A1ABHInput.RightClick());
        Input.touches.Add(new Touch { phase = TouchPhase.Began });
        Assert.False(A1ABHInput.RightClick());
        Input.touches.Add(new Touch { phase = TouchPhase.Began });
        Assert.True(A1ABHInput.RightClick());
        // The first touch moving instead of beginning cancels the right click.
        Input.touches[0] = new Touch { phase = TouchPhase.Moved };
        Assert.False(A1ABHInput.RightClick());
    }

    [Fact]
    public void LeftShiftIsTheMultiSelectKey()
    {
        Assert.False(A1ABHInput.GetMultiSelectKey());
        Input.keysHeld.Add(KeyCode.LeftShift);
        Assert.True(A1ABHInput.GetMultiSelectKey());
    }
}
