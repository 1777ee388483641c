/// <summary>
/// Holds static state shared across the UI: the step that increment buttons use when they have no
/// amount of their own, starting at 5, plus two boolean flags that start false.
/// </summary>
public class A1ABHUtils
{
    private static float _incrementValue = 5f;
    public static float IncrementValue
    {
        get
        {
            return _incrementValue;
        }
        set
        {
            _incrementValue = value;
        }
    }

    public static bool IsOverSceneWindow
    {
        get;set;
    } = false;

    private static bool _dragSelectActive = false;
    public static bool DragSelectActive
    {
        get
        {
            return _dragSelectActive;
        }
        set
        {
            _dragSelectActive = value;
        }
    }
}
