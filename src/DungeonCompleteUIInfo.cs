/// <summary>
/// Serializable payload carrying the instance name line for dungeon completion.
/// </summary>
[System.Serializable]
public class DungeonCompleteUIInfo
{
    public Line instanceName;
}
