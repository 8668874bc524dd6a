namespace ProjectStar.Localization
{
    /// <summary>
    /// Marks an asset whose texts are translated through the string tables.
    /// </summary>
    public interface ILocalizableData
    {
    }

    /// <summary>
    /// Marks a PlayMaker action whose texts are translated through the string tables.
    /// </summary>
    public interface ILocalizableAction
    {
    }

    /// <summary>
    /// A localizable asset that names its own string-table category.
    /// </summary>
    public interface IOverrideLocalizableDataCategory
    {
        string GetOverrideCategory();
    }
}
