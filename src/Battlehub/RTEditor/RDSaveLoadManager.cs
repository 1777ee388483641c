/*
 * Saves and loads the contents of the Jobsite object as project scenes by staging them in a helper
 * scene loaded additively. A save loads BHSaveLoaderScene and makes it active. It then moves the
 * Jobsite children, or only the active hook rigging, into that scene, saves the active scene
 * through IProject, moves everything back and unloads the helper. A load clears the Jobsite unless
 * it is additive, loads the helper, loads the saved scene into it, then reparents the children of
 * SaverParent into the Jobsite before unloading. Each step is a coroutine that starts the next,
 * and the public entry points hand their arguments over through fields.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.Demo;
using Battlehub.RTSL.Interface;
using Battlehub.UIControls;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class RDSaveLoadManager : MonoBehaviour
    {
        [SerializeField]
        string m_projectName = "Rigging Designer";

        IProject m_project;
        /// <summary>
        /// folder, fileName, assetItem and saveType are read by the coroutines frames later, so
        /// they hold whatever the most recent entry point set.
        /// </summary>
        private ProjectItem folder;
        private string fileName;
        private AssetItem assetItem;
        private SaveSceneDialog.SaveType saveType = SaveSceneDialog.SaveType.RIGGING_PLANS;

        void Start()
        {
            m_project = IOC.Resolve<IProject>();

            m_project.CreateFolder("Rigging Plans");
            m_project.CreateFolder("Rigging Prefabs");
        }

        void MoveChildren(bool toJobsite = false) {
            if(toJobsite)
            {
                Transform t = GameObject.Find("SaverParent").transform;
                Transform jbt = GameObject.Find("Jobsite").transform;

                // Iterates backwards because each SetParent removes the child from t, which would
                // shift the indices of a forward loop.
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    t.GetChild(i).SetParent(jbt);
                }
            }
            else {
                // Created in the active scene, which callers have already switched to the helper
                // scene, so the saved scene holds the Jobsite content under this one root.
                GameObject parent = new GameObject("SaverParent");
                parent.transform.position = Vector3.zero;
                parent.transform.localEulerAngles = Vector3.zero;
                parent.transform.localScale = Vector3.one;

                Transform t = parent.transform;
                Transform jbt = GameObject.Find("Jobsite").transform;

                for (int i = jbt.childCount - 1; i >= 0; i--)
                {
                    jbt.GetChild(i).SetParent(t);
                }
            }
        }

        void MoveActiveHookRigging() {
            GameObject.Find("RiggingController").SendMessage("MoveActiveHookRiggingToSaveScene");
        }

        void DeleteJobsiteChildren() {
            Transform jbt = GameObject.Find("Jobsite").transform;
            // Destroy is deferred to the end of the frame, so the old children still exist until
            // then.
            for (int i = jbt.childCount - 1; i >= 0; i--)
            {
                Destroy(jbt.GetChild(i).gameObject);
            }
        }

        public void CreateNewSaveFile(ProjectItem _folder, string _fileName, SaveSceneDialog.SaveType _saveType)
        {
            folder = _folder;
            fileName = _fileName;
            // A set fileName and a cleared assetItem make SaveToFile create a new asset rather
            // than overwrite one.
            assetItem = null;
            saveType = _saveType;
            StartCoroutine(CreateSave());
        }

        public void OverwriteSaveFile(AssetItem _assetItem, SaveSceneDialog.SaveType _saveType) {
            // A null fileName routes SaveToFile to the branch that overwrites _assetItem.
            folder = null;
            fileName = null;
            assetItem = _assetItem;
            saveType = _saveType;
            StartCoroutine(CreateSave());
        }

        IEnumerator CreateSave() {
            // Each yield return null waits one frame; the loop polls until the additive load
            // completes.
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("BHSaveLoaderScene", LoadSceneMode.Additive);

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return null;

            Resources.UnloadUnusedAssets();

            yield return null;

            // Making the helper active must come before MoveChildren and the save, since new
            // GameObjects and GetActiveScene both use the active scene.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("BHSaveLoaderScene"));

            yield return null;

            // SAVE and RIGGING_PLANS both move the whole Jobsite, RIGGING_PREFABS asks
            // RiggingController to move only the active hook rigging, and any other value moves
            // nothing.
            switch (saveType)
            {
                case SaveSceneDialog.SaveType.SAVE:
                    {
                        MoveChildren(false);
                        break;
                    }

                case SaveSceneDialog.SaveType.RIGGING_PLANS:
                    {
                        MoveChildren(false);
                        break;
                    }

                case SaveSceneDialog.SaveType.RIGGING_PREFABS:
                    {
                        MoveActiveHookRigging();
                        break;
                    }
            }

            yield return null;

            StartCoroutine(SaveToFile());
        }

        IEnumerator SaveToFile()
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                // Creates a new asset from one folder, an empty byte array, the active helper
                // scene as the object and fileName as the name. On success the created item
                // becomes the project's loaded scene.
                ProjectAsyncOperation ao = m_project.Save(new ProjectItem[] { folder }, new byte[1][] { new byte[0] }, new object[] { SceneManager.GetActiveScene() }, new string[] { fileName }, (error, assetItem) =>
                {
                    if (!error.HasError && assetItem.Length != 0)
                    {
                        m_project.LoadedScene = assetItem[0];
                    }
                });

                yield return ao;

                // Errors are only logged. The chain continues either way, so the Jobsite content
                // is still moved back and the helper unloaded.
                if (ao.Error.HasError)
                {
                    Debug.LogError(ao.Error.ToString());
                }
            }
            else
            {
                ProjectAsyncOperation ao = m_project.Save(new AssetItem[] { assetItem }, new object[] { SceneManager.GetActiveScene() }, (error, assetItem) =>
                {
                    if (!error.HasError)
                    {
                        m_project.LoadedScene = assetItem[0];
                    }
                });

                yield return ao;

                if (ao.Error.HasError)
                {
                    Debug.LogError(ao.Error.ToString());
                }
            }

            yield return null;

            StartCoroutine(UnloadSceneAfterSave());
        }

        IEnumerator UnloadSceneAfterSave() {
            // SaverParent is left empty in the helper scene and is removed when that scene
            // unloads.
            MoveChildren(true);

            yield return null;

            AsyncOperation asyncLoad = SceneManager.UnloadSceneAsync("BHSaveLoaderScene");

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return null;

            print("Scene Saved!");
        }

        public void	LoadSceneFromFile(AssetItem _assetItem, bool additiveToJobsite = false) {
            assetItem = _assetItem;
            StartCoroutine(PrepareToLoadFile(additiveToJobsite));
        }

        IEnumerator PrepareToLoadFile(bool additiveToJobsite = false) {

            // With additiveToJobsite set, the loaded content is added next to what the Jobsite
            // already holds.
            if (!additiveToJobsite)
            {
                DeleteJobsiteChildren();
            }

            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("BHSaveLoaderScene", LoadSceneMode.Additive);

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return null;

            Resources.UnloadUnusedAssets();

            yield return null;

            SceneManager.SetActiveScene(SceneManager.GetSceneByName("BHSaveLoaderScene"));

            yield return null;

            StartCoroutine(LoadScene());

        }

        IEnumerator LoadScene() {
            // Loads by the item's relative path; LoadSceneAsset below does the same through the
            // AssetItem itself.
            ProjectAsyncOperation ao = m_project.Load<Scene>(assetItem.RelativePath(false));

            yield return ao;

            if (ao.Error.HasError)
            {
                Debug.LogError(ao.Error.ToString());
                // Nothing was loaded, so there is no SaverParent to move back: only the helper
                // scene is unloaded.
                SceneManager.UnloadSceneAsync("BHSaveLoaderScene");
                yield break;
            }

            yield return null;

            StartCoroutine(LoadSceneIntoJobsite());
        }

        IEnumerator LoadSceneIntoJobsite() {
            // Relies on the loaded scene containing a SaverParent, as saves of type SAVE and
            // RIGGING_PLANS produce.
            MoveChildren(true);

            yield return null;

            AsyncOperation asyncLoad = SceneManager.UnloadSceneAsync("BHSaveLoaderScene");

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return null;

            print("Scene Loaded!");
        }

        public void CreateNewScene() {
            // CreateNewScene and CloseScene both reload the main scene in Single mode, which also
            // unloads any helper scene.
            SceneManager.LoadScene("_RiggingDesigner", LoadSceneMode.Single);
        }

        public void CloseScene()
        {
            SceneManager.LoadScene("_RiggingDesigner", LoadSceneMode.Single);
        }

        public void DeleteScene(ProjectItem selectedItem, SaveSceneDialog _saveSceneDialog)
        {
            // The two overloads differ only in which dialog is refreshed after the delete.
            m_project.Delete(new ProjectItem[] { selectedItem });
            _saveSceneDialog.UpdateDialog();
        }

        public void DeleteScene(ProjectItem selectedItem, OpenSceneDialog _openSceneDialog)
        {
            m_project.Delete(new ProjectItem[] { selectedItem });
            _openSceneDialog.UpdateDialog();
        }

        public void LoadSceneFromAsset(AssetItem _assetItem, bool additiveToJobsite = false)
        {
            assetItem = _assetItem;
            StartCoroutine(PrepareToLoadAsset(additiveToJobsite));
        }

        IEnumerator PrepareToLoadAsset(bool additiveToJobsite = false)
        {
            if (!additiveToJobsite)
            {
                DeleteJobsiteChildren();
            }

            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("BHSaveLoaderScene", LoadSceneMode.Additive);

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return null;

            Resources.UnloadUnusedAssets();

            yield return null;

            SceneManager.SetActiveScene(SceneManager.GetSceneByName("BHSaveLoaderScene"));

            yield return null;

            StartCoroutine(LoadSceneAsset());
        }

        IEnumerator LoadSceneAsset()
        {
            ProjectAsyncOperation ao = m_project.Load<Scene>(assetItem);

            yield return ao;

            if (ao.Error.HasError)
            {
                Debug.LogError(ao.Error.ToString());
                // Nothing was loaded, so there is no SaverParent to move back: only the helper
                // scene is unloaded.
                SceneManager.UnloadSceneAsync("BHSaveLoaderScene");
                yield break;
            }

            yield return null;

            StartCoroutine(LoadSceneAssetIntoJobsite());
        }

        IEnumerator LoadSceneAssetIntoJobsite()
        {
            MoveChildren(true);

            yield return null;

            AsyncOperation asyncLoad = SceneManager.UnloadSceneAsync("BHSaveLoaderScene");

            while (!asyncLoad.isDone)
            {
                yield return null;
            }

            yield return null;

            print("Scene Loaded!");
        }
    }
}
