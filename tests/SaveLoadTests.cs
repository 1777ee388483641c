/*
 * Runs RDSaveLoadManager against a FileProject in a fresh temporary folder, saving the Jobsite's
 * Crane and Load into rigging plans, then loading, overwriting, deleting and quick-saving them.
 * Each test compares the jobsite's children by name and position before and after, reads the
 * written .rtscene text directly, and checks that _RiggingDesigner stays the only scene loaded.
 * Console.Error is redirected for the life of the test so failed operations can be asserted from
 * their logged text, and Dispose restores it and removes the folder.
 */
using System;
using System.IO;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.Demo;
using Battlehub.RTSL;
using Battlehub.RTSL.Interface;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveLoadTests : HostTest, IDisposable
{
    /// <summary>
    /// A new subdirectory per test instance keeps saved plans from leaking between tests.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory("rigging-tests-").FullName;
    private readonly FileProject project;
    private readonly Transform jobsite;
    private readonly RDSaveLoadManager manager;
    private readonly StringWriter errors = new StringWriter();
    private readonly TextWriter console = Console.Error;

    public SaveLoadTests()
    {
        project = new FileProject(root);
        IOC.Register<IProject>(project);
        Console.SetError(errors);
        jobsite = new GameObject("Jobsite").transform;
        Child("Crane", jobsite).transform.position = new Vector3(4, 0, 2);
        Child("Load", jobsite).transform.position = new Vector3(-1, 3, 0);
        GameObject saveLoad = new GameObject("SaveLoad");
        // The object stays inactive while both components are added, so the save dialog already
        // exists when the manager's Awake and OnEnable run on activation.
        saveLoad.SetActive(false);
        saveLoad.AddComponent<IXTELIXSaveSceneDialog>();
        manager = saveLoad.AddComponent<RDSaveLoadManager>();
        saveLoad.SetActive(true);
        Engine.Frame();
    }

    public void Dispose()
    {
        Console.SetError(console);
        Directory.Delete(root, true);
    }

    /// <summary>
    /// First throws if no child of the project root is named Rigging Plans.
    /// </summary>
    private ProjectItem Plans => project.Root.Children.First(c => c.Name == "Rigging Plans");
    /// <summary>
    /// Single expects exactly one folder to have been made under root.
    /// </summary>
    private string ProjectFolder => Directory.GetDirectories(root).Single();
    private string PlanFile(string name) => Path.Combine(ProjectFolder, "Rigging Plans", name + ".rtscene");
    /// <summary>
    /// Each child becomes its name followed by its position, sorted, so two jobsites compare equal
    /// when they hold the same named objects in the same places, in any order.
    /// </summary>
    private string[] Children() => jobsite.Cast<Transform>().Select(t => t.name + t.position).OrderBy(n => n).ToArray();

    private void Clear()
    {
        foreach (Transform child in jobsite)
        {
            // Destroy is deferred to the end of the frame, which is why Clear steps a frame before
            // returning.
            UnityEngine.Object.Destroy(child.gameObject);
        }
        Engine.Frame();
    }

    [Fact]
    public void ASavedPlanLoadsBackIntoTheJobsite()
    {
        string[] design = Children();
        manager.CreateNewSaveFile(Plans, "Plan 1", SaveSceneDialog.SaveType.RIGGING_PLANS);
        Frames(10);
        Assert.Contains("\"Crane\"", File.ReadAllText(PlanFile("Plan 1")));
        Assert.Equal(design, Children());
        Assert.Equal("_RiggingDesigner", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SceneManager.sceneCount);
        AssetItem plan = (AssetItem)Plans.Children.Single();
        Assert.Equal(plan.RelativePath(true), project.LoadedScene.RelativePath(true));

        Clear();
        manager.LoadSceneFromFile(plan);
        Frames(10);
        Assert.Equal(design, Children());
        // Loading with true adds the plan to what is already there, so each child appears twice.
        manager.LoadSceneFromAsset(plan, true);
        Frames(10);
        Assert.Equal(design.Concat(design).OrderBy(n => n), Children());
        // Without the flag the load replaces the jobsite, leaving one copy of each.
        manager.LoadSceneFromAsset(plan);
        Frames(10);
        Assert.Equal(design, Children());
        Assert.Equal(1, SceneManager.sceneCount);
    }

    [Fact]
    public void OverwritingReplacesTheFilesContent()
    {
        manager.CreateNewSaveFile(Plans, "Plan 1", SaveSceneDialog.SaveType.SAVE);
        Frames(10);
        jobsite.GetChild(0).gameObject.name = "Hook";

        manager.OverwriteSaveFile((AssetItem)Plans.Children.Single(), SaveSceneDialog.SaveType.RIGGING_PLANS);
        Frames(10);

        Assert.Contains("\"Hook\"", File.ReadAllText(PlanFile("Plan 1")));
        Assert.DoesNotContain("\"Crane\"", File.ReadAllText(PlanFile("Plan 1")));
    }

    [Fact]
    public void FailedSavesAndLoadsAreLoggedAndTheJobsiteIsKept()
    {
        string[] design = Children();
        // A folder that was never created in the project makes the save fail, and its name must
        // appear in the log.
        manager.CreateNewSaveFile(new ProjectItem { Name = "Missing", Parent = project.Root }, "Plan 1", SaveSceneDialog.SaveType.RIGGING_PLANS);
        Frames(10);
        Assert.Contains("Missing", errors.ToString());
        Assert.Equal(design, Children());
        Assert.Equal(1, SceneManager.sceneCount);

        manager.LoadSceneFromFile(new AssetItem { Name = "Nowhere", Parent = Plans }, true);
        Frames(10);
        Assert.Contains("Nowhere", errors.ToString());
        Assert.Equal(design, Children());
        Assert.Null(project.LoadedScene);
        Assert.Equal(1, SceneManager.sceneCount);

        manager.LoadSceneFromAsset(new AssetItem { Name = "Elsewhere", Parent = Plans }, true);
        Frames(10);
        Assert.Contains("Elsewhere", errors.ToString());
        Assert.Equal(1, SceneManager.sceneCount);

        // Holding A and pressing D asks for the Default plan, which no save has written yet.
        Input.keysHeld.Add(KeyCode.A);
        Input.keysPressed.Add(KeyCode.D);
        Frames(10);
        Assert.Contains("Default", errors.ToString());
        Assert.Equal(design, Children());
        Assert.Equal("_RiggingDesigner", SceneManager.GetActiveScene().name);
        Assert.Equal(1, SceneManager.sceneCount);
        // The missing file must be reported through the log, not as a null dereference.
        Assert.DoesNotContain("NullReference", errors.ToString());
    }

    private class RiggingController : MonoBehaviour
    {
        public int moves;
        /// <summary>
        /// Counts each call the manager makes to move the hook rigging before a prefab save.
        /// </summary>
        private void MoveActiveHookRiggingToSaveScene() => moves++;
    }

    [Fact]
    public void PrefabSavesHandTheMoveToTheRiggingController()
    {
        RiggingController controller = new GameObject("RiggingController").AddComponent<RiggingController>();
        manager.CreateNewSaveFile(Plans, "Prefab", SaveSceneDialog.SaveType.RIGGING_PREFABS);
        Frames(10);

        Assert.Equal(1, controller.moves);
        Assert.True(File.Exists(PlanFile("Prefab")));
    }

    [Fact]
    public void DeletingAPlanRemovesItsFileAndItsEntry()
    {
        manager.CreateNewSaveFile(Plans, "Plan 1", SaveSceneDialog.SaveType.RIGGING_PLANS);
        Frames(10);
        OpenSceneDialog dialog = new GameObject("Open").AddComponent<OpenSceneDialog>();
        Engine.Frame();
        Assert.Single(dialog.Items);

        // Deleting updates the open dialog's list at once, without a frame step.
        manager.DeleteScene(dialog.Items[0], dialog);

        Assert.Empty(dialog.Items);
        Assert.False(File.Exists(PlanFile("Plan 1")));
    }

    [Fact]
    public void ANewSceneIsTheMainSceneAloneWithoutTheOldDesign()
    {
        manager.CreateNewScene();

        Assert.Equal(1, SceneManager.sceneCount);
        Assert.Equal("_RiggingDesigner", SceneManager.GetActiveScene().name);
        // The new scene has no root objects, so the Jobsite built in the constructor is gone.
        Assert.Empty(SceneManager.GetActiveScene().GetRootGameObjects());
    }

    [Fact]
    public void HoldingAThenSOrDQuickSavesAndLoadsTheDefaultPlan()
    {
        string[] design = Children();
        Input.keysHeld.Add(KeyCode.A);
        Input.keysPressed.Add(KeyCode.S);
        Frames(10);
        // Quick saves go to Default.rtscene in the RiggingDesigner folder rather than in Rigging
        // Plans.
        Assert.True(File.Exists(Path.Combine(ProjectFolder, "RiggingDesigner", "Default.rtscene")));

        Clear();
        Input.keysPressed.Add(KeyCode.D);
        Frames(10);
        Assert.Equal(design, Children());
    }
}
