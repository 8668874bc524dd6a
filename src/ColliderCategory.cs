/// <summary>
/// Category of a collider a component tags.
/// </summary>
public enum ColliderCategory
{
}
