/// <summary>
/// Serializable pair of an equipment item's GUID and the player ID it is saved for.
/// </summary>
[System.Serializable]
public class MagicMirrorEquipSaveData
{
    public string GUID;
    public int playerID;

    public MagicMirrorEquipSaveData(string GUIDValue, int playerIDValue)
    {
        GUID = GUIDValue;
        playerID = playerIDValue;
    }
}
