/*
 * Lists the style roles a UI element can take, such as color slots for menus, inputs, scrollbars
 * and backgrounds, plus URL.
 */
namespace Battlehub.UIControls
{
    public enum UIStyleType
    {
        /// <summary>
        /// NONE is value 0, the default for any unassigned field of this type.
        /// </summary>
        NONE,
        PrimaryColor,
        SecondaryColor,
        BorderColor,
        Border2Color,
        Border3Color,
        Border4Color,
        AccentColor,
        TextColor,
        Text2Color,
        ModalOverlayColor,
        MainMenuBarColor,
        MainMenuButtonColor,
        MenuItemColor,
        ToolsToggleColor,
        FooterColor,
        HierarchyColor,
        ProjectFolderColor,
        ConsoleButtonColor,
        ScrollBarColor,
        ScrollBarBackgroundColor,
        ToggleColor,
        Toggle2Color,
        ToggleButtonColor,
        InputFieldColor,
        InputField2Color,
        ButtonColor,
        Button2Color,
        SliderColor,
        DropdownColor,
        ToolCmdItemColor,
        TimlineControlBackgroundColor,
        BackgroundColor1,
        BackgroundColor2,
        /// <summary>
        /// Values are numbered implicitly from 0 in declaration order, so inserting a member above
        /// this line shifts every later value. Any stored numbers would then refer to different
        /// styles.
        /// </summary>
        URL,
        // End of style types
    }    
}
