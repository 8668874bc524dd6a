/// <summary>
/// Marks a behaviour that links its GameObject to an entity.
/// </summary>
public interface ILinkToEntity
{
}
