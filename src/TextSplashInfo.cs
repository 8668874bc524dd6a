using ProjectStar;
using UnityEngine;

[System.Serializable]
public class TextSplashInfo 
{
    public Line displayMessage;


    public bool showForever;


    //  this will be set by the display request event (all splashes go through event)
    public GameObject speakerGO { get; private set; }
    public float attachedHeight = 1f;
    
    
    /// <summary>
    /// Target that the splash is placed above.
    /// </summary>
    public void SetSpeaker(GameObject speakerGOValue)
    {
        this.speakerGO = speakerGOValue;
    }
}
