// Stands in for the runtime-editor library's save and open scene dialogs: the list of saved scenes
// that each shows.
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTSL.Interface;
using UnityEngine;

namespace Battlehub.RTEditor.Demo
{
    public class SaveSceneDialog : MonoBehaviour
    {
        public enum SaveType { SAVE, RIGGING_PLANS, RIGGING_PREFABS }

        public List<AssetItem> Items { get; private set; } = new List<AssetItem>();

        private void Start() => UpdateDialog();

        /// <summary>Reads the saved scenes from the project again.</summary>
        public void UpdateDialog() => Items = SavedScenes(IOC.Resolve<IProject>().Root).ToList();

        internal static IEnumerable<AssetItem> SavedScenes(ProjectItem folder) =>
            folder.Children.OfType<AssetItem>().Concat(folder.Children.SelectMany(SavedScenes));
    }

    public class OpenSceneDialog : MonoBehaviour
    {
        public List<AssetItem> Items { get; private set; } = new List<AssetItem>();

        private void Start() => UpdateDialog();

        public void UpdateDialog() => Items = SaveSceneDialog.SavedScenes(IOC.Resolve<IProject>().Root).ToList();
    }
}
