/*
 * Unity ScriptableObject whose only data is an extension string, defaulting to .rtaud.
 */
using UnityEngine;

public class RuntimeAudioAsset : ScriptableObject
{
    public string Ext = ".rtaud";

}
