/*
 * Names main menu kinds; None is zero, so it is the default.
 */
namespace Battlehub.UIControls.MenuControl
{
    public enum MainMenuType
    {
        None,
        MenuFile,
        Tool,
        MenuEdit,
        MenuWindow
    }
}
