/*
 * A single toggleable modifier button in the modifier panel, filled in from a modifier's data.
 * Confirming it toggles its flag in the shared flags info and shows the occupied icon. Confirming
 * it again deselects it, toggles the flag back and hides the icon. ResetProfile deselects it and
 * hides the icon without touching the flags, which the panel clears separately before each show.
 */
using ProjectStar;
using UnityEngine;
using UnityEngine.UI;
using Entitas;
using UnityEngine.Localization.Components;

public class UIMewGameModifierProfile : UIButton
{
    [Header("[ Interactable Modifier Button Details ]")]
    [SerializeField] private RectTransform interactableBtn;
    [SerializeField] private Image interactableBtnIcon;
    [SerializeField] private Image occupiedBtnIcon;
    [SerializeField] private Image tickIcon;
    public MewGameFlags mewGameModifierFlag;

    [Space]
    [Header("[ Localization Details ]")]
    [SerializeField] private LocalizeStringEvent nameLocalizeStringEvent;
    [SerializeField] private LocalizeStringEvent descrptionLocalizeStringEvent;

    public override Vector3 GetHandIconSelectionPosition()
    {
        // Hand icons point at the interactable part rather than the centre of the whole button.
        return interactableBtn.position;
    }

    protected override void Awake()
    {
        base.Awake();

        OnSelectionConfirmed.AddListener(OnInteractableBtnSelectionConfirmed);
        OnReselectionConfirmed.AddListener(OnInteractableBtnReSelectionConfirmed);
        OnDeselectionConfirmed.AddListener((UIButton uiButton) =>
        {
            ResetHelper();
        });
        tickIcon.enabled = false;
    }

    private void OnInteractableBtnSelectionConfirmed(UIButton uiButton, int playerIndex)
    {
        Contexts.sharedInstance.gUI.uIMewGameFlagsInfo.value.ToggleFlag(mewGameModifierFlag);
        occupiedBtnIcon.gameObject.SetActive(true);
    }

    void OnInteractableBtnReSelectionConfirmed(UIButton uiButton, int playerIndex, bool isMouseInput)
    {
        uiButton.DeselectConfirm();
        Contexts.sharedInstance.gUI.uIMewGameFlagsInfo.value.ToggleFlag(mewGameModifierFlag);
        ResetHelper();
    }

    private void ResetHelper()
    {
        occupiedBtnIcon.gameObject.SetActive(false);
    }

    public void ResetProfile()
    {
        DeselectConfirm();
        ResetHelper();
    }

    public void PopulateModifierDetails(MewGameModifierData modifierData)
    {
        name = modifierData.name;
        interactableBtnIcon.sprite = modifierData.sprite;
        
        // Display name string
        nameLocalizeStringEvent.SetTable("MewGameConfig");
        // Entries are keyed by the new GameObject name: a modifier named Speed reads
        // Speed_ModiferName and Speed_ModiferDescription from the MewGameConfig table.
        nameLocalizeStringEvent.SetEntry(name + "_ModiferName");

        descrptionLocalizeStringEvent.SetTable("MewGameConfig");
        descrptionLocalizeStringEvent.SetEntry(name + "_ModiferDescription");
        mewGameModifierFlag = modifierData.modifierFlag;
        // Resetting here leaves a freshly populated profile deselected with its occupied icon
        // hidden.
        ResetProfile();
    }

    public void DisplayCompletedIcon(bool display)
    {
        tickIcon.enabled = display;
    }
}
