/*
 * Wraps Unity's legacy Input class in named checks for the left button, a release without
 * movement, a right click (a two-finger tap on touch devices), and left shift for multi-select.
 * Each method reads only the current frame's input state.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public static class A1ABHInput
{
    public static bool LeftClickNotActive()
    {
        return !Input.GetMouseButton(0);
    }

    public static bool LeftClick()
    {
        return Input.GetMouseButtonDown(0);
    }

    public static bool LeftClickEnd()
    {
        return Input.GetMouseButtonUp(0);
    }

    public static bool LeftClickEnd_NoDrag()
    {
        // Movement is tested only in the release frame, so a drag that stops before the button is
        // let go still counts as no drag.
        return Input.GetMouseButtonUp(0) && !HasMouseMoved();
    }

    public static bool HasMouseMoved()
    { 
        return Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0;
    }

    public static Vector3 LeftClickPosition()
    {
        return Input.mousePosition;
    }

    public static bool RightClick()
    {
        if (Input.touchSupported)
        {
            if (Input.touchCount == 2)
            {
                var touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    return true;
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(1))
            {
                return true;
            }
        }

        return false;
    }

    public static bool GetMultiSelectKey()
    {
        return Input.GetKey(KeyCode.LeftShift);
    }
}
