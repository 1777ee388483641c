// Stands in for the runtime-editor library's scene view component. The scene camera is this
// object's transform, looking along its forward axis.
using UnityEngine;

namespace Battlehub.RTHandles
{
    public enum FocusMode { Selected }

    public class RuntimeSceneInput
    {
        public bool BlockAllRuntimeSceneInput { get; set; }
    }

    public class RuntimeSceneComponent : MonoBehaviour
    {
        private Vector3 m_panFrom;

        public RuntimeSceneInput RuntimeSceneInput { get; } = new RuntimeSceneInput();
        public Vector3 Pivot { get; set; }
        private Vector3 Forward => Quaternion.Euler(transform.localEulerAngles) * Vector3.forward;

        public virtual Vector3 CameraPosition
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public virtual void SetCameraPositionAndPivot(Vector3 position, Vector3 pivot)
        {
            CameraPosition = position;
            Pivot = pivot;
        }

        /// <summary>Nothing is selected in the stand-in, so the camera focuses the pivot.</summary>
        public virtual void Focus(FocusMode focusMode = FocusMode.Selected) => Focus(Pivot, 1f);

        public virtual void Focus(Vector3 objPosition, float objSize)
        {
            Pivot = objPosition;
            CameraPosition = objPosition - Forward * (objSize * 2);
        }

        public virtual void Zoom(float deltaZ, Quaternion rotation) => CameraPosition += rotation * Vector3.forward * deltaZ;
        public virtual void Zoom(float deltaZ, Quaternion rotation, float epsilonSq) => Zoom(deltaZ, rotation);
        public virtual void Orbit(float deltaX, float deltaY, float deltaZ) => CameraPosition = Pivot + Quaternion.Euler(deltaY, deltaX, deltaZ) * (CameraPosition - Pivot);
        public virtual void BeginPan(Vector3 mousePosition) => m_panFrom = mousePosition;

        public virtual void Pan(Vector3 mousePosition)
        {
            CameraPosition += m_panFrom - mousePosition;
            m_panFrom = mousePosition;
        }

        public virtual void FreeMove(Vector2 rotate, Vector3 move, float forward) => CameraPosition += move + Forward * forward;
    }
}
