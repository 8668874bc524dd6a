// Stand-in for PlayMaker's in-game debug overlay (PlayMakerGUI): it draws nothing.
using UnityEngine;

public class PlayMakerGUI : MonoBehaviour
{
    public bool controlMouseCursor = true;
}
