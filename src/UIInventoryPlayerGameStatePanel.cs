/*
 * Shows the player level, experience progress and a New Game Plus tag in the inventory. It toggles
 * its own GameObject with the inventory's display status and with tab changes. Start registers it
 * as both kinds of listener on the inventory panel entity, and OnDestroy unregisters it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIInventoryPlayerGameStatePanel : MonoBehaviour, IUIPanelDisplayStatusListener
, IUIInventoryTabLinkListener
{
    public TextMeshProUGUI playerLevelText;
    public Image levelProgressFill;
    public TextMeshProUGUI newGamePlusTag;

    // Start is called before the first frame update
    void Start()
    {
        var uiInventoryEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        // Without an inventory panel entity, it never receives either event.
        if (uiInventoryEntity != null)
        {
            uiInventoryEntity.AddUIInventoryTabLinkListener(this);
            uiInventoryEntity.AddUIPanelDisplayStatusListener(this);
        }
    }

    private void OnDestroy()
    {
        var uiInventoryEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (uiInventoryEntity != null)
        {
            if (uiInventoryEntity.hasUIPanelDisplayStatusListener)
                uiInventoryEntity.RemoveUIPanelDisplayStatusListener(this);

            if (uiInventoryEntity.hasUIInventoryTabLinkListener)
                uiInventoryEntity.RemoveUIInventoryTabLinkListener(this);
        }
    }

    public void OnUIPanelDisplayStatus(GUIEntity entity, bool isShowing)
    {
        // Level visuals only update when the inventory opens, not on tab changes.
        if (isShowing)
        {
            UpdatePlayerLevelVisuals();
        }

        var inventPanel = Contexts.sharedInstance.gUI.inventoryPanel.value;
        // On open it is shown only when the inventory has a forced start tab; any close hides it.
        // A later tab change can show it again.
        if (isShowing && inventPanel.forcedStartTabType != GenericTabType.None)
        {
            Show();
        }
        else
        {
            Hide();
        }

    }

    void UpdatePlayerLevelVisuals()
    {
        var levelComponent = Contexts.sharedInstance.gameState.level;
        if (levelComponent != null)
        {
            playerLevelText.text = levelComponent.value.ToString();

            if(levelProgressFill != null)
            {
                var currExp = Contexts.sharedInstance.gameState.experience.value.currValue;
                var maxExp = Contexts.sharedInstance.gameState.experience.value.maxValue;
                // The cast to float keeps the fraction: 30 of 120 experience gives a fill of 0.25.
                var normExp = (float)currExp / maxExp;

                levelProgressFill.fillAmount = normExp;
            }
        }
    }

    public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn tabBtn)
    {
        // Hidden on the None, Ship, Options and KeyBinds tabs, and shown on every other tab.
        if (tabBtn.tabLink == GenericTabType.None
            || tabBtn.tabLink == GenericTabType.Ship 
            || tabBtn.tabLink == GenericTabType.Options
            || tabBtn.tabLink == GenericTabType.KeyBinds)
        {
            Hide();
        }
        else
        {
            Show();
        }

        
    }

    void Show()
    {
        gameObject.SetActive(true);
        var saveSlot = Gardaro.SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
        // The tag is only visible for a New Game Plus save slot. Its text is the localized term
        // followed by the slot's level suffix.
        newGamePlusTag.gameObject.SetActive(saveSlot != null && saveSlot.isNewGamePlusSave);
        var term = ProjectStar.Localization.LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.NEWGAMEPLUS, "");
        newGamePlusTag.text = term + GameplayHelper.GetNGPlusLevelSuffix(saveSlot);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
