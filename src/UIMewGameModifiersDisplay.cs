/*
 * Shows one icon for each active modifier flag. Awake creates 8 icons; RefreshContent empties them
 * all, then takes a free icon for each configured modifier whose flag is set, adding icons when
 * none are free. When usedInInventory is set it listens to the inventory panel and refreshes from
 * the current save each time the panel shows.
 */
using System.Collections.Generic;
using Gardaro;
using UnityEngine;

public class UIMewGameModifiersDisplay : MonoBehaviour,IUIPanelDisplayStatusListener
{
    private List<UIMewGameModifierIcon> _createdIcons = new List<UIMewGameModifierIcon>();

    [Tooltip("if true, it reacts to inventory open/close")]
    public bool usedInInventory;

    public UIMewGameModifierIcon iconPrefab;
    private void Awake()
    {
        for (int i = 0; i < 8; i++)
        {
            _createdIcons.Add(Instantiate(iconPrefab, transform));
        }
    }

    private void Start()
    {
        if (usedInInventory)
        {
            // If no inventory panel entity exists at Start, no listener is added.
            Contexts.sharedInstance.gUI.inventoryPanelEntity?.AddUIPanelDisplayStatusListener(this);
        }
    }

    private UIMewGameModifierIcon GetAvailableIcon()
    {
        // The pool only grows; extra icons are kept and later emptied.
        UIMewGameModifierIcon availableIcon = _createdIcons.Find(item => !item.occupied);

        if (availableIcon == null)
        {
            availableIcon = Instantiate(iconPrefab, transform);
            _createdIcons.Add(availableIcon);
        }

        return availableIcon;
    }

    public void RefreshContent(MewGameFlags mewGameFlag)
    {
        foreach (UIMewGameModifierIcon icon in _createdIcons)
        {
            icon.Vacate();
        }

        if (mewGameFlag != MewGameFlags.None)
        {
            foreach (MewGameModifierData mewModData in MewGameConfig.Instance.mewGameModifiers)
            {
                // Icons follow the order of the config list. HasFlag is true only when every bit
                // of modifierFlag is set in mewGameFlag.
                if (mewGameFlag.HasFlag(mewModData.modifierFlag))
                {
                    UIMewGameModifierIcon icon = GetAvailableIcon();
                    if (icon != null)
                    {
                        icon.Populate(mewModData.sprite, mewModData.modifierNameTerm, 
                            mewModData.modifierDescriptionTerm
                            );

                        // The remaining-lives counter appears only in the inventory version.
                        if (mewModData.modifierFlag == MewGameFlags.NineLives && usedInInventory)
                        {
                            icon.ShowTextCounter(GameplayHelper.MewGameGetNineLivesRemaining());
                        }
                    }
                }
            }
        }


    }

    public void RefreshContent(SaveGameData saveGameData)
    {
        foreach (UIMewGameModifierIcon icon in _createdIcons)
        {
            icon.Vacate();
        }

        // Icons are emptied first, so a save that is not IsMewGame shows none.
        if (saveGameData.IsMewGame == false)
            return;

        MewGameFlags mewGameFlag = saveGameData.mewGameFlags;

        RefreshContent(mewGameFlag);
    }

    public void OnUIPanelDisplayStatus(GUIEntity entity, bool isShowing)
    {
        // Refreshes only when the inventory panel entity is being shown.
        if (entity.hasInventoryPanel && isShowing)
        {
            RefreshContent(SaveGameManager.Instance.currSaveSlot);
        }
    }
}
