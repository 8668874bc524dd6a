/// <summary>
/// Marks visual settings data applied to a scene zone.
/// </summary>
public interface IVisualData
{
}
