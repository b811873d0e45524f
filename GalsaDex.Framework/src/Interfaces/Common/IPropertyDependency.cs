namespace GalsaDex.Framework.Interfaces.Common
{
    /// <summary>
    /// Names the categories and properties that a setting's value enables or disables.
    /// </summary>
    public interface IPropertyDependency
    {
        string[] GetCategoriesToEnable(object propertyValue);
        string[] GetCategoriesToDisable(object propertyValue);
        string[] GetPropertiesToEnable(object propertyValue);
        string[] GetPropertiesToDisable(object propertyValue);
    }
}
