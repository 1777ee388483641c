namespace Battlehub.RTEditor
{
    /// <summary>
    /// A property editor for a value kept in meters: it is shown in meters when IsMetric, in feet
    /// otherwise.
    /// </summary>
    public class ConvertablePropertyEditor<T> : PropertyEditor<T>
    {
        public float FromMeters(float meters) => ExtensionMethods.IsMetric ? meters : meters / ExtensionMethods.MetersPerFoot;

        public float ToMeters(float value) => ExtensionMethods.IsMetric ? value : value * ExtensionMethods.MetersPerFoot;
    }
}
