/*
 * Holds the Inspector-assigned window descriptors for two window types. GetWindowDescriptor looks
 * one up by a case-insensitive match against RuntimeWindowType names, and OverrideWindow replaces
 * it at runtime by the same matching. The side window has separate desktop and mobile slots,
 * chosen by IsMobile in both methods so that reads and writes hit the same slot.
 */
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class WindowManager3DLP : MonoBehaviour
    {
        [SerializeField]
        private GameObject menuAndSceneBlocker;
        public GameObject MenuAndSceneBlocker
        {
            get { return menuAndSceneBlocker; }
        }
    
        // 3DLP Windows
        [Header("3DLP Windows")]
        [Space(20)]
        [SerializeField] private WindowDescriptor m_3DLPMenuDialog = null;
        [SerializeField] private WindowDescriptor m_3DLPMenuSideDialog = null;
        [SerializeField] private WindowDescriptor m_3DLPMenuSideDialogVariantMobile = null;

        public void OverrideWindow(string windowTypeName, WindowDescriptor descriptor)
        {
            // Lowercases both sides so any casing of the enum name matches. A null name throws
            // here, whereas GetWindowDescriptor returns null instead. Names that match neither
            // type are ignored.
            windowTypeName = windowTypeName.ToLower();
            if (windowTypeName == RuntimeWindowType.IXTELIX_3DLPWindow.ToString().ToLower())
            {
                m_3DLPMenuDialog = descriptor;
            }
            else if (windowTypeName == RuntimeWindowType.IXTELIX_3DLPSideWindow.ToString().ToLower())
            {
                if (IsMobile)
                {
                    m_3DLPMenuSideDialogVariantMobile = descriptor;
                }
                else
                {
                    m_3DLPMenuSideDialog = descriptor;
                }
            }
        }

        /// <summary>
        /// Returns null for a null name, an unmatched name, or an unassigned slot. isDialog is set
        /// to false on every path.
        /// </summary>
        public WindowDescriptor GetWindowDescriptor(string windowTypeName, out bool isDialog)
        {
            WindowDescriptor retDescriptor = null;           
            isDialog = false;

            if (windowTypeName == null)
            {
                return null;
            }
            
            windowTypeName = windowTypeName.ToLower();
            if (windowTypeName == RuntimeWindowType.IXTELIX_3DLPWindow.ToString().ToLower())
            {
                retDescriptor = m_3DLPMenuDialog;   
            }
            else if (windowTypeName == RuntimeWindowType.IXTELIX_3DLPSideWindow.ToString().ToLower())
            {
                // Uses the same IsMobile test as OverrideWindow, so an override lands in the slot
                // that is later read.
                if (IsMobile)
                {
                    retDescriptor = m_3DLPMenuSideDialogVariantMobile;
                }
                else
                {
                    retDescriptor = m_3DLPMenuSideDialog;
                }
            }
            
            return retDescriptor;
        }
        
        public bool IsMobile
        {
            get
            {
                return false;
            }
        }
    }
}
