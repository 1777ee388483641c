// Stands in for the runtime-editor library's project storage. Each project is a folder under a root
// that its creator chooses; a saved scene is a JSON file of its objects' names, active state, local
// position, rotation and scale, and children. Components are not saved, and Load<T> loads scenes
// only: it makes the saved objects again in the active scene.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Battlehub.RTSL.Interface;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Battlehub.RTSL
{
    public class FileProject : IProject
    {
        private record SavedObject(string Name, bool Active, float[] Position, float[] Rotation, float[] Scale, SavedObject[] Children);

        private readonly string m_root;
        private string m_folder;

        public FileProject(string root)
        {
            m_root = root;
        }

        public bool IsOpened => m_folder != null;
        public AssetItem LoadedScene { get; set; }
        public ProjectItem Root => m_folder == null ? null : Read(new ProjectItem { Name = Path.GetFileName(m_folder) }, m_folder);

        public ProjectAsyncOperation OpenProject(string project, ProjectEventHandler callback = null)
        {
            m_folder = Path.Combine(m_root, project);
            ProjectAsyncOperation ao = Run(() => Directory.CreateDirectory(m_folder));
            callback?.Invoke(ao.Error);
            return ao;
        }

        public ProjectAsyncOperation CreateFolder(string path) => Run(() => Directory.CreateDirectory(FullPath(path)));

        public ProjectAsyncOperation Save(ProjectItem[] parents, byte[][] previewData, object[] objects, string[] nameOverrides, ProjectEventHandler<AssetItem[]> callback = null) =>
            Save(parents.Select((parent, i) => new AssetItem { Name = nameOverrides[i], Parent = parent }).ToArray(), objects, callback);

        public ProjectAsyncOperation Save(AssetItem[] assetItems, object[] objects, ProjectEventHandler<AssetItem[]> callback = null)
        {
            ProjectAsyncOperation ao = Run(() =>
            {
                for (int i = 0; i < assetItems.Length; i++)
                {
                    Write(assetItems[i].RelativePath(false), (Scene)objects[i]);
                }
            });
            callback?.Invoke(ao.Error, ao.Error.HasError ? new AssetItem[0] : assetItems);
            return ao;
        }

        public ProjectAsyncOperation Save(string path, object obj) => Run(() => Write(path, (Scene)obj));

        public ProjectAsyncOperation Load<T>(string path) => Run(() =>
        {
            foreach (SavedObject saved in JsonSerializer.Deserialize<SavedObject[]>(File.ReadAllText(FullPath(path) + ".rtscene")))
            {
                Make(saved, null);
            }
        });

        public ProjectAsyncOperation Load<T>(AssetItem assetItem) => Load<T>(assetItem.RelativePath(false));

        public ProjectAsyncOperation Delete(ProjectItem[] projectItems) => Run(() =>
        {
            foreach (ProjectItem item in projectItems)
            {
                if (item is AssetItem asset)
                {
                    File.Delete(FullPath(asset.RelativePath(true)));
                }
                else
                {
                    Directory.Delete(FullPath(item.RelativePath(false)), true);
                }
            }
        });

        private ProjectAsyncOperation Run(Action work)
        {
            ProjectAsyncOperation ao = new ProjectAsyncOperation();
            try
            {
                if (m_folder == null)
                {
                    throw new IOException("The project is not open.");
                }
                work();
            }
            catch (Exception e) when (e is IOException || e is JsonException)
            {
                ao.Error = new Error(e.Message);
            }
            return ao;
        }

        private string FullPath(string path) => Path.Combine(m_folder, path);

        private void Write(string path, Scene scene) =>
            File.WriteAllText(FullPath(path) + ".rtscene", JsonSerializer.Serialize(scene.GetRootGameObjects().Select(Record)));

        private static SavedObject Record(GameObject go)
        {
            Transform t = go.transform;
            return new SavedObject(go.name, go.activeSelf, Floats(t.localPosition), Floats(t.localEulerAngles), Floats(t.localScale),
                t.Cast<Transform>().Select(child => Record(child.gameObject)).ToArray());
        }

        private static void Make(SavedObject saved, Transform parent)
        {
            GameObject go = new GameObject(saved.Name);
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            go.transform.localPosition = Vector(saved.Position);
            go.transform.localEulerAngles = Vector(saved.Rotation);
            go.transform.localScale = Vector(saved.Scale);
            foreach (SavedObject child in saved.Children)
            {
                Make(child, go.transform);
            }
            go.SetActive(saved.Active);
        }

        private static float[] Floats(Vector3 v) => new[] { v.x, v.y, v.z };
        private static Vector3 Vector(float[] a) => new Vector3(a[0], a[1], a[2]);

        private static ProjectItem Read(ProjectItem folder, string path)
        {
            foreach (string dir in Directory.GetDirectories(path).OrderBy(d => d))
            {
                folder.Children.Add(Read(new ProjectItem { Name = Path.GetFileName(dir), Parent = folder }, dir));
            }
            foreach (string file in Directory.GetFiles(path, "*.rtscene").OrderBy(f => f))
            {
                folder.Children.Add(new AssetItem { Name = Path.GetFileNameWithoutExtension(file), Parent = folder });
            }
            return folder;
        }
    }
}
