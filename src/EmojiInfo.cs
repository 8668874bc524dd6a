using UnityEngine;


[System.Serializable]
public class EmojiInfo
{
    public EmojiIconType iconType;
    
    //  this will be set by the display request event (all splashes go through event)
    public GameObject speakerGO { get; private set; }
    /// <summary>
    /// Height above the speaker, default 1.
    /// </summary>
    public float attachedHeight = 1f;
    
    
    public void SetSpeaker(GameObject speakerGOValue)
    {
        this.speakerGO = speakerGOValue;
    }
}
