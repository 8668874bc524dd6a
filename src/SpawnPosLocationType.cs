/// <summary>
/// Kind of place a save stone spawns the player at.
/// </summary>
public enum SpawnPosLocationType
{
    PARROT,
    PORTAL,
    AUTOSAVE_ZONE,
}
