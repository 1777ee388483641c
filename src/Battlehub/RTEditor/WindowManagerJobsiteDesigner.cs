/*
 * Maps a single window type to its Inspector-assigned descriptor. GetWindowDescriptor reads it by
 * a case-insensitive match against the RuntimeWindowType name, and OverrideWindow replaces it at
 * runtime.
 */
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class WindowManagerJobsiteDesigner : MonoBehaviour
    {
        // Jobsite Designer Windows
        [Header("Jobsite Designer Windows")]
        [Space(20)]
        [SerializeField] private WindowDescriptor m_JobsiteDesignerMenuDialog = null;

        public void OverrideWindow(string windowTypeName, WindowDescriptor descriptor)
        {
            // A null name throws here. Any name other than the jobsite designer type leaves the
            // descriptor unchanged.
            windowTypeName = windowTypeName.ToLower();
            if (windowTypeName == RuntimeWindowType.IXTELIX_JobsiteDesignerWindow.ToString().ToLower())
            {
                m_JobsiteDesignerMenuDialog = descriptor;
            }
        }

        public WindowDescriptor GetWindowDescriptor(string windowTypeName, out bool isDialog)
        {
            WindowDescriptor retDescriptor = null;           
            // isDialog is always false from this manager.
            isDialog = false;
            if (windowTypeName == null)
            {
                return null;
            }

            windowTypeName = windowTypeName.ToLower();
            if (windowTypeName == RuntimeWindowType.IXTELIX_JobsiteDesignerWindow.ToString().ToLower())
            {
                retDescriptor = m_JobsiteDesignerMenuDialog;   
            }
            
            // Null for a null or unmatched name, or if nothing was assigned.
            return retDescriptor;
        }
    }
}
