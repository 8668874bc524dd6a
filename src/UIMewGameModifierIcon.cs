/*
 * One reusable icon for the modifiers display, whose occupied flag tells the display which icons
 * are free. Populate shows the object and hides the counter, so ShowTextCounter must be called
 * after Populate.
 */
using ProjectStar.Localization;
using UnityEngine;
using UnityEngine.UI;

public class UIMewGameModifierIcon : MonoBehaviour
{
    public bool occupied { get; private set; }
    public Image displayIcon;
    public TMPro.TextMeshProUGUI textCounter;
    private string _localizedTermCache;
    private string _localizedNameCache;
    private void Awake()
    {
        Vacate();
    }

    public void Populate(Sprite spriteIcon, string localizedName, string localizedterm)
    {
        occupied = true;

        displayIcon.sprite = spriteIcon;

        // The name and term are stored here but not read by this class.
        _localizedNameCache = localizedName;
        _localizedTermCache = localizedterm;
        gameObject.SetActive(true);
        textCounter.gameObject.SetActive(false);
    }

    public void ShowTextCounter(int value)
    {
        textCounter.gameObject.SetActive(true);
        textCounter.text = value.ToString();
    }

    /// <summary>
    /// Also called from Awake, so each new icon starts hidden and free.
    /// </summary>
    public void Vacate()
    {
        occupied = false;

        displayIcon.sprite = null;
        _localizedNameCache = string.Empty;
        _localizedTermCache = string.Empty;
        gameObject.SetActive(false);
        textCounter.gameObject.SetActive(false);
    }
}
