/*
 * Saves and loads the children of the "Jobsite" object through the resolved IProject service by
 * staging them in a helper scene. Holding A and pressing S or D starts a chain of coroutines. The
 * chain loads "BHSaveLoaderScene" additively and makes it active, then either saves that scene or
 * loads into it at m_scenePath + m_sceneName. Children are then moved from "SaverParent" back
 * under Jobsite, and the helper scene is unloaded. m_project is only assigned in Start, so both
 * chains rely on Start having run.
 */
using Battlehub.UIControls.Dialogs;
using System.Collections;
using System.IO;
using UnityEngine;
using Battlehub.RTSL.Interface;
using UnityEngine.SceneManagement;
using Battlehub.RTCommon;

namespace Battlehub.UIControls.Dialogs
{
    public class DialogDeleteArgs { }
    public class DialogAddToSceneArgs
    {
        public bool Cancel = false;
    }
    public class DialogDoNotDisplayAgainArgs { }
}

namespace Battlehub.RTEditor
{ 
    public class IXTELIXSaveSceneDialog : MonoBehaviour
    {
        /// <summary>
        /// Joined directly to the scene name, so it keeps its trailing slash: "RiggingDesigner/" +
        /// "Default" gives "RiggingDesigner/Default".
        /// </summary>
        [SerializeField]
        private string m_scenePath = "RiggingDesigner/";
        /// <summary>
        /// Only CreateSaveFile changes this, and loading reads it, so D loads the last saved name
        /// or "Default".
        /// </summary>
        private string m_sceneName = "Default";
        [SerializeField]
        private string m_projectName = "Rigging Designer";



        private IProject m_project;

        private void Start()
        {
            OpenProject();
        }
        private void Update()
        {
            // A must be held while S or D is newly pressed, so one chain starts per press rather
            // than one per frame; the keyboard save always uses the name "Default".
            if (Input.GetKey(KeyCode.A) && Input.GetKeyDown(KeyCode.S))
                CreateSaveFile();
            else if (Input.GetKey(KeyCode.A) && Input.GetKeyDown(KeyCode.D))
                LoadSaveFile();
        }

        /// <summary>
        /// Both loops run backwards because SetParent removes the child from the old parent's index
        /// list, and a forward loop would skip children.
        /// </summary>
        void MoveChildren(bool toJobsite = false)
        {
            if (toJobsite)
            {
                Transform Parent = GameObject.Find("SaverParent").transform;
                Transform JobParent = GameObject.Find("Jobsite").transform;
                for (int i = Parent.childCount - 1; i >= 0; i--)
                    Parent.GetChild(i).SetParent(JobParent);
            }
            else
            {
                // The new object is created in the active scene, which is why CreateSave makes the
                // helper scene active before calling this.
                Transform saverParent = new GameObject("SaverParent") { transform = { position = Vector3.zero, localEulerAngles = Vector3.zero, localScale = Vector3.one } }.transform;
                Transform jobsite = GameObject.Find("Jobsite").transform;
                for (int i = jobsite.childCount - 1; i >= 0; i--)
                    jobsite.GetChild(i).SetParent(saverParent);
            }
        }

        private void OpenProject()
        {
            m_project = IOC.Resolve<IProject>();
            if (!m_project.IsOpened)
                StartCoroutine(OpenProjectCo());
        }

        private IEnumerator OpenProjectCo()
        {
            yield return m_project.OpenProject(m_projectName, null);

            // For "RiggingDesigner/Default", GetDirectoryName yields "RiggingDesigner", and the
            // Replace turns any backslashes into forward slashes.
            yield return m_project.CreateFolder(Path.GetDirectoryName(m_scenePath + m_sceneName).Replace("\\", "/"));
        }

        #region Saving
        public void CreateSaveFile(string fileName = "Default")
        {
            m_sceneName = fileName;
            StartCoroutine(CreateSave());
        }

        private IEnumerator CreateSave()
        {
            var asyncLoad = SceneManager.LoadSceneAsync("BHSaveLoaderScene", LoadSceneMode.Additive);
            while (!asyncLoad.isDone)
                yield return null;

            yield return null;
            Resources.UnloadUnusedAssets();
            yield return null;
            // Making the helper scene active decides where SaverParent is created and which scene
            // SaveToFile passes to Save.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("BHSaveLoaderScene"));
            yield return null;
            MoveChildren(false);
            yield return null;
            StartCoroutine(SaveToFile());
        }

        private IEnumerator SaveToFile()
        {
            // Saves the active helper scene, which now holds SaverParent and every former Jobsite
            // child.
            var ao = m_project.Save(m_scenePath + m_sceneName, SceneManager.GetActiveScene());
            yield return ao;
            // A failed save is only logged; the chain still moves the children back and unloads
            // the helper scene.
            if (ao.Error.HasError)
                Debug.LogError(ao.Error.ToString());
            yield return null;
            StartCoroutine(UnloadSceneAfterSave());
        }

        private IEnumerator UnloadSceneAfterSave()
        {
            // The now-empty SaverParent stays behind in the helper scene and goes away when that
            // scene is unloaded.
            MoveChildren(true);
            yield return null;
            var asyncLoad = SceneManager.UnloadSceneAsync("BHSaveLoaderScene");
            while (!asyncLoad.isDone)
                yield return null;

            yield return null;

            print("Scene Saved!");

        }
        #endregion
        #region load
        private void LoadSaveFile()
        {
            StartCoroutine(CreateLoad());
        }

        IEnumerator CreateLoad()
        {
            var asyncLoad = SceneManager.LoadSceneAsync("BHSaveLoaderScene", LoadSceneMode.Additive);
            while (!asyncLoad.isDone)
                yield return null;

            yield return null;
            Resources.UnloadUnusedAssets();
            yield return null;
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("BHSaveLoaderScene"));
            yield return null;
            StartCoroutine(LoadSave());
        }

        private IEnumerator LoadSave()
        {
            // Uses the same path that SaveToFile writes to.
            var ao = m_project.Load<Scene>(m_scenePath + m_sceneName);
            yield return ao;
            if (ao.Error.HasError)
            {
                // Nothing was loaded, so there is no SaverParent to move back: only the temporary
                // scene is unloaded.
                Debug.LogError(ao.Error.ToString());
                SceneManager.UnloadSceneAsync("BHSaveLoaderScene");
                yield break;
            }
            yield return null;
            StartCoroutine(UnloadSceneAfterLoad());
        }

        private IEnumerator UnloadSceneAfterLoad()
        {
            // Expects the loaded content to contain an object named "SaverParent", which
            // GameObject.Find locates across the loaded scenes.
            MoveChildren(true);
            yield return null;
            var asyncLoad = SceneManager.UnloadSceneAsync("BHSaveLoaderScene");
            while (!asyncLoad.isDone)
                yield return null;

            yield return null;

            print("Scene Loaded!");
        }
        #endregion
    }
}
