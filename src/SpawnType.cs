/// <summary>
/// How a unit spawner is started and cleared.
/// </summary>
public enum SpawnType
{
    REGULAR,
    TRIGGER_SPAWN,
    WAVE_CLEAR,
    QUEST_SPAWN,
    INFINITY_SPAWN,
}
