/// <summary>
/// Enum for types of sounds
/// </summary>
public enum AudioType
{
    Music,
    /// <summary>
    /// Set to 2 on purpose, so Music is 0 and Ambience 2 with 1 unused.
    /// </summary>
    Ambience = 2,
}

public enum AudioPriority
{
    None = 0,
    Normal = 1 << 0,
    Exclusive = 1 << 1,
    Quest = 1 << 2,
    /// <summary>
    /// An alias of Normal that shares its bit.
    /// </summary>
    PlayBackSceneZone = Normal,
}
