/*
 * Applies the editor's appearance colours to this GameObject as soon as an RTEAppearance exists.
 */
using System.Collections;
using UnityEngine;

public class OverlayCanvasSettings : MonoBehaviour
{
    private void Awake()
    {
    }

    IEnumerator ApplyColorsCo()
    {
        Battlehub.RTEditor.RTEAppearance appearance = FindObjectOfType<Battlehub.RTEditor.RTEAppearance>();
        // Polls every frame because the appearance object may be created after this starts.
        while (appearance == null)
        {
            yield return null;
            appearance = FindObjectOfType<Battlehub.RTEditor.RTEAppearance>();
        }
        appearance.ApplyColors(gameObject);
    }

    public void ApplyColors()
    {
        StartCoroutine(ApplyColorsCo());
    }
}
