/*
 * Scene singleton that forwards prompt show and close calls to its MessagePrompt.
 */
using Gardaro;
using UnityEngine;

public class GUIBase : SingletonMonoBehaviour<GUIBase>
{
    public MessagePrompt messagePrompt;

    public void ShowMessagePrompt(string message)
    {
        messagePrompt.ShowPrompt(message);
    }

    public void CloseMessagePrompt()
    {
        messagePrompt.ClosePrompt();
    }
}
