/// <summary>
/// Fixed UI panels, each held by one GUI entity.
/// </summary>
public enum UIPanelFixedType
{
}
