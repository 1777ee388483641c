/*
 * Holds four integer widths, one per named panel, with all four set together by the constructor.
 */
using Battlehub.UIControls.MenuControl;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class LayouData
    {
        public int HierarchyWidth;
        public int GameAndSceneWidth;
        public int ProjectWidth;
        public int InspectorWidth;

        /// <summary>
        /// Arguments map in order to the fields and are stored with no range check, so zero or
        /// negative widths pass through.
        /// </summary>
        public LayouData(int hierarchy, int gaameAndScene, int project, int inspectorWidth)
        {
            HierarchyWidth = hierarchy;
            GameAndSceneWidth = gaameAndScene;
            ProjectWidth = project;
            InspectorWidth = inspectorWidth;
        }
    }
}
