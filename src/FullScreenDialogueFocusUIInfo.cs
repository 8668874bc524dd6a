using HutongGames.PlayMaker;


/// <summary>
/// Like Line but without the timing and effect fields.
/// </summary>
[System.Serializable]
public class BasicLine
{
    //  these three are deliberate for easy handling in string.format localization
    [HutongGames.PlayMaker.UIHint(HutongGames.PlayMaker.UIHint.TextArea)]
    [UnityEngine.TextArea]
    public string content;
    public FsmString[] parameters;
    public string translateID;
}

[System.Serializable]
public class FullScreenDialogueFocusUIInfo
{
    /// <summary>
    /// Starts as one null entry.
    /// </summary>
    public BasicLine[] contentTable = new BasicLine[1];
}
