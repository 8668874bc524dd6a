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
    /// <summary>
    /// One past the last type's pair of sources (each type plays on its id and the id above it),
    /// so ids 0 to Count are the shared sources and sound sources start at Count + 1.
    /// </summary>
    Count = 3,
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
    /// <summary>
    /// The bit that special enemies' music holds (PlaySpecialEnemiesAudioSystem sets Exclusive).
    /// </summary>
    Boss = Exclusive,
}
