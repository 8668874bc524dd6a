/// <summary>
/// Area a scene belongs to; picks skins and footstep sounds.
/// </summary>
public enum ZoneType
{
    Ruins,
    Caves,
    Castle,
    Tavern,
}
