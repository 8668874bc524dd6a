/*
 * Text prompt that shows itself by setting its message and activating its GameObject, and closes
 * by deactivating it.
 */
using UnityEngine;
using TMPro;

public class MessagePrompt : MonoBehaviour
{
    [SerializeField] TMP_Text textBox;

    public void ShowPrompt(string message)
    {
        textBox.text = message;
        gameObject.SetActive(true);
    }

    public void ClosePrompt()
    {
        gameObject.SetActive(false);
    }
}
