/*
 * Per-player tooltip that registers itself on its GUI entity under playerID. Show moves it to the
 * anchor's tooltipRoot, sets text from messageTerm with message as the default, and optionally
 * shows a player icon.
 */
using ProjectStar.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITooltip : EntitasMono<GUIEntity, GUIContext>
{
    public int playerID;

    public TextMeshProUGUI textMeshProUGUI;
    public Image playerIcon;

    protected override void Link(GUIEntity entity)
    {
        entity.AddUITooltip(this, playerID);
    }

    public void Show(UIGridCell gridCell, string message, string messageTerm, bool showPlayerIcon, int occupierID)
    {
        gameObject.SetActive(true);
        transform.position = gridCell.tooltipRoot.transform.position;
        // message is passed as the default for messageTerm.
        textMeshProUGUI.text = LocalizationTools.TranslateOrDefault(messageTerm, message);

        UIInfoConfig uiInfoConfig = GameConfig.Instance.UIInfoConfig;

        playerIcon.enabled = showPlayerIcon;
        // The grid overload picks the icon by occupierID: 0 gives the P1 icon, any other value
        // gives P2.
        playerIcon.sprite = occupierID == 0 ? uiInfoConfig.P1TooltipEquippedIcon : uiInfoConfig.P2TooltipEquippedIcon;
    }

    public void Show(UITabBtn tabBtn, string message, string messageTerm, bool showPlayerIcon = false)
    {
        gameObject.SetActive(true);
        transform.position = tabBtn.tooltipRoot.transform.position;
        textMeshProUGUI.text = LocalizationTools.TranslateOrDefault(messageTerm, message);

        UIInfoConfig uiInfoConfig = GameConfig.Instance.UIInfoConfig;

        playerIcon.enabled = showPlayerIcon;
        // The tab overload picks the icon by this tooltip's own playerID instead.
        playerIcon.sprite = playerID == 0 ? uiInfoConfig.P1TooltipEquippedIcon : uiInfoConfig.P2TooltipEquippedIcon;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
