/*
 * Stores the descriptors for the LiftVision main and side windows. GetWindowDescriptor and
 * OverrideWindow both find the slot by comparing lowercased text against the matching
 * RuntimeWindowType name, so one method reads the slot the other writes.
 */
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class WindowManagerLiftVision : MonoBehaviour
    {
        // LiftVision Windows
        [Header("LiftVision Windows")]
        [Space(20)]
        [SerializeField] private WindowDescriptor m_LiftVisionMenuDialog = null;
        [SerializeField] private WindowDescriptor m_LiftVisionMenuSideDialog = null;

        public void OverrideWindow(string windowTypeName, WindowDescriptor descriptor)
        {
            // The comparison ignores case. A null name throws, and unknown names change nothing.
            windowTypeName = windowTypeName.ToLower();
            if (windowTypeName == RuntimeWindowType.IXTELIX_LiftVisionWindow.ToString().ToLower())
            {
                m_LiftVisionMenuDialog = descriptor;
            }
            else if (windowTypeName == RuntimeWindowType.IXTELIX_LiftVisionSideWindow.ToString().ToLower())
            {
                m_LiftVisionMenuSideDialog = descriptor;
            }
        }
        
        public WindowDescriptor GetWindowDescriptor(string windowTypeName, out bool isDialog)
        {
            WindowDescriptor retDescriptor = null;
            // isDialog is never set true here.
            isDialog = false;
            if (windowTypeName == null)
            {
                return null;
            }
            
            // The same lowercasing as OverrideWindow keeps lookup and override consistent for any
            // casing.
            windowTypeName = windowTypeName.ToLower();
            if (windowTypeName == RuntimeWindowType.IXTELIX_LiftVisionWindow.ToString().ToLower())
            {
                retDescriptor = m_LiftVisionMenuDialog;   
            }
            else if (windowTypeName == RuntimeWindowType.IXTELIX_LiftVisionSideWindow.ToString().ToLower())
            {
                retDescriptor = m_LiftVisionMenuSideDialog;
            }
            
            // Null when the name matches neither type or the slot was never assigned.
            return retDescriptor;
        }  
    }
}
