// Stands in for the runtime-editor library's save/load interface: the project, its items and its
// operations. Paths are relative to the project's folder and carry no extension.
using System.Collections.Generic;
using UnityEngine;

namespace Battlehub.RTSL.Interface
{
    public delegate void ProjectEventHandler(Error error);
    public delegate void ProjectEventHandler<T>(Error error, T result);

    public class Error
    {
        public Error(string errorText = null) { ErrorText = errorText; }
        public string ErrorText { get; }
        public bool HasError => ErrorText != null;
        public override string ToString() => HasError ? ErrorText : "OK";
    }

    /// <summary>The stand-in's operations finish at once, so a coroutine that yields one goes on.</summary>
    public class ProjectAsyncOperation : CustomYieldInstruction
    {
        public Error Error { get; internal set; } = new Error();
        public override bool keepWaiting => false;
    }

    public class ProjectItem
    {
        public string Name;
        public ProjectItem Parent;
        public List<ProjectItem> Children = new List<ProjectItem>();

        /// <summary>The path below the project's root item, which has none.</summary>
        public virtual string RelativePath(bool withExtension) =>
            Parent == null ? "" : Parent.Parent == null ? Name : Parent.RelativePath(false) + "/" + Name;
    }

    public class AssetItem : ProjectItem
    {
        public string Ext = ".rtscene";
        public override string RelativePath(bool withExtension) => base.RelativePath(false) + (withExtension ? Ext : "");
    }

    public interface IProject
    {
        bool IsOpened { get; }
        /// <summary>The open project's folders and saved scenes, read again at each call.</summary>
        ProjectItem Root { get; }
        AssetItem LoadedScene { get; set; }
        ProjectAsyncOperation OpenProject(string project, ProjectEventHandler callback = null);
        ProjectAsyncOperation CreateFolder(string path);
        ProjectAsyncOperation Save(ProjectItem[] parents, byte[][] previewData, object[] objects, string[] nameOverrides, ProjectEventHandler<AssetItem[]> callback = null);
        ProjectAsyncOperation Save(AssetItem[] assetItems, object[] objects, ProjectEventHandler<AssetItem[]> callback = null);
        ProjectAsyncOperation Save(string path, object obj);
        ProjectAsyncOperation Load<T>(string path);
        ProjectAsyncOperation Load<T>(AssetItem assetItem);
        ProjectAsyncOperation Delete(ProjectItem[] projectItems);
    }
}
