/*
 * Subclasses the scene component so that each camera override shown here does nothing. Position
 * writes are dropped, and focus, zoom, orbit, pan and free-move requests leave the camera as it
 * is, while position reads still come from the base class.
 */
using UnityEngine;
using Battlehub.RTCommon;
using Battlehub.RTHandles;


public class CustomRuntimeSceneComponent : RuntimeSceneComponent
{

    public override Vector3 CameraPosition
    {
        get { return base.CameraPosition; }
        // Assigned values are discarded, so the getter keeps returning whatever the base component
        // holds.
        set { }
    }

    public override void SetCameraPositionAndPivot(Vector3 position, Vector3 pivot)
    {

    }

    public override void Focus(FocusMode focusMode = FocusMode.Selected)
    {

    }

    public override void Focus(Vector3 objPosition, float objSize)
    {
    }

    public override void Zoom(float deltaZ, Quaternion rotation)
    {
    }

    public override void Zoom(float deltaZ, Quaternion rotation, float epsilonSq)
    {

    }

    public override void Orbit(float deltaX, float deltaY, float deltaZ)
    {

    }

    public override void BeginPan(Vector3 mousePosition)
    {

    }

    public override void Pan(Vector3 mousePosition)
    {

    }


    public override void FreeMove(Vector2 rotate, Vector3 move, float forward)
    {

    }

}
