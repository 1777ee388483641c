/*
 * Enumerates Texture, Audio and Prefab kinds; None is zero, so it is the default.
 */
namespace Battlehub.RTEditor
{
    public enum FsImportObjectType
    {
        None,
        Texture,
        Audio,
        Prefab,
    }
}
