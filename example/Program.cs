// Plays the engine's part: registers what the libraries' start-up would, builds the main scene as
// its scene file would, runs frames, feeds the input that the scripts read and prints what came back.
using System;
using System.IO;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTSL;
using Battlehub.RTSL.Interface;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public class Boom
    {
        public float Length = 20f;
    }

    public static void Main()
    {
        // A fresh temporary folder holds no other project, so the Single() call below finds the
        // one project folder made during the run. It throws if there are none or several.
        string root = Directory.CreateTempSubdirectory("rigging-").FullName;
        // Registered before the scene loads and any component starts, because IOC.Resolve gives
        // null for a type that was never registered.
        IOC.Register<IProject>(new FileProject(root));
        SceneManager.LoadScene("_RiggingDesigner");

        Transform jobsite = new GameObject("Jobsite").transform;
        new GameObject("Crane").transform.SetParent(jobsite);
        GameObject load = new GameObject("Load");
        load.transform.SetParent(jobsite);
        load.transform.position = new Vector3(12, 3, -4);
        // Kept inactive until both components are added, so that neither one wakes before the
        // other exists.
        GameObject saveLoad = new GameObject("SaveLoad");
        saveLoad.SetActive(false);
        saveLoad.AddComponent<IXTELIXSaveSceneDialog>();
        saveLoad.AddComponent<RDSaveLoadManager>();
        saveLoad.SetActive(true);
        Engine.Frame();

        Console.WriteLine("Hold A and press S:");
        Press(KeyCode.S);
        Console.WriteLine(File.ReadAllText(Path.Combine(Directory.GetDirectories(root).Single(), "RiggingDesigner", "Default.rtscene")));

        Console.WriteLine("Jobsite cleared; hold A and press D:");
        // Object.Destroy only takes effect at the end of a frame, so the children can be destroyed
        // while enumerating them. They are gone once Press has run its frames.
        foreach (Transform child in jobsite)
        {
            UnityEngine.Object.Destroy(child.gameObject);
        }
        Press(KeyCode.D);
        foreach (Transform child in jobsite)
        {
            Console.WriteLine($"  {child.name} at {child.position}");
        }

        Console.WriteLine("Metric on; type 10 into the boom length field:");
        ExtensionMethods.IsMetric = true;
        // Inactive until m_input and m_label are set, because AwakeOverride adds listeners to
        // m_input when the object wakes.
        GameObject editorObject = new GameObject("BoomLength");
        editorObject.SetActive(false);
        TextMeshProUGUI label = new GameObject("Label").AddComponent<TextMeshProUGUI>();
        TMP_InputField input = new GameObject("Input", typeof(RectTransform)).AddComponent<TMP_InputField>();
        TextMeshProUGUI unit = new GameObject("Unit").AddComponent<TextMeshProUGUI>();
        label.transform.SetParent(editorObject.transform);
        input.transform.SetParent(editorObject.transform);
        unit.transform.SetParent(editorObject.transform);
        FeetMetersFloatEditor editor = editorObject.AddComponent<FeetMetersFloatEditor>();
        editor.m_input = input;
        Engine.SetField(editor, "m_label", label);
        editorObject.SetActive(true);
        Boom boom = new Boom();
        editor.Init(new object[] { boom }, typeof(Boom).GetField("Length"), "Boom Length");
        input.text = "10";
        // Ends the edit, which writes the stored value back into the field.
        input.OnDeselect(null);
        Console.WriteLine($"  stored {boom.Length} ft, shown '{input.text}', label '{label.text}' {unit.text}, tooltip '{editor.Tooltip.Text}'");
    }

    private static void Press(KeyCode key)
    {
        // A stays held for all 15 frames and is released only after them.
        Input.keysHeld.Add(KeyCode.A);
        Input.keysPressed.Add(key);
        for (int i = 0; i < 15; i++)
        {
            Engine.Frame();
        }
        Input.keysHeld.Clear();
    }
}
