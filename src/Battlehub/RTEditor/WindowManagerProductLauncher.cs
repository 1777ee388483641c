/*
 * Keeps descriptors for three window types: product launcher, news and web tools.
 * GetWindowDescriptor returns the one whose RuntimeWindowType name matches the given string,
 * ignoring case. OverrideWindow swaps it at runtime using the same matching.
 */
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class WindowManagerProductLauncher : MonoBehaviour
    {
        [Header("Product Launcher Windows")]
        [Space(20)]
        [SerializeField] private WindowDescriptor m_ProductLauncher = null;
        [SerializeField] private WindowDescriptor m_News = null;
        [SerializeField] private WindowDescriptor m_WebTools = null;

        public void OverrideWindow(string windowTypeName, WindowDescriptor descriptor)
        {
            // Matching ignores case. A null name throws here, and an unrecognized name leaves all
            // three slots as they were.
            windowTypeName = windowTypeName.ToLower();
            if (windowTypeName == RuntimeWindowType.IXTELIX_PRODUCT_LAUNCHER.ToString().ToLower())
            {
                m_ProductLauncher = descriptor;
            }
            else if (windowTypeName == RuntimeWindowType.IXTELIX_NEWS.ToString().ToLower())
            {
                m_News = descriptor;
            }
            else if (windowTypeName == RuntimeWindowType.IXTELIX_WEB_TOOLS.ToString().ToLower())
            {
                m_WebTools = descriptor;
            }
        }

        public WindowDescriptor GetWindowDescriptor(string windowTypeName, out bool isDialog)
        {
            WindowDescriptor retDescriptor = null;
            // isDialog comes back false on every path.
            isDialog = false;
            if (windowTypeName == null)
            {
                return null;
            }
            
            // Checked in the same order as OverrideWindow. Since the three names differ, at most
            // one branch matches.
            windowTypeName = windowTypeName.ToLower();
            if (windowTypeName == RuntimeWindowType.IXTELIX_PRODUCT_LAUNCHER.ToString().ToLower())
            {
                retDescriptor = m_ProductLauncher;   
            }
            else if (windowTypeName == RuntimeWindowType.IXTELIX_NEWS.ToString().ToLower())
            {
                retDescriptor = m_News;
            }
            else if (windowTypeName == RuntimeWindowType.IXTELIX_WEB_TOOLS.ToString().ToLower())
            {
                retDescriptor = m_WebTools;
            }
            
            // Null for a null or unknown name, or for a slot left unassigned.
            return retDescriptor;
        }        
    }

}
