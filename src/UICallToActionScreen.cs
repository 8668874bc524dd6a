/*
 * Runs the call-to-action screen. It hides the store button when the build config turns store
 * links off, and it snaps every hand icon to the default button once the show animation ends. The
 * store button opens the store page. The return button stops raycasts and asks the controller
 * panel to exit.
 */
using Entitas;
using Gardaro;
using Sigtrap.Relays;
using UnityEngine;

public class UICallToActionScreen : UIScreen
{
    #region INSPECTOR VARIABLES

    [SerializeField]
    [Header(" [ Pre-order Details ] ")]
    private UIButton preorderButton;

    [SerializeField]
    private UIButton returnToMainMenuButton;

    #endregion

    protected override void Awake()
    {
        base.Awake();

        if (!AddressableSingletonScriptableObject<GameConfig>.Instance.build.displayLinkToStore)
        {
            preorderButton.gameObject.SetActive(false);
        }


        InitializeScreen();

        onPanelShowCompleted.AddListener(() =>
        {
            controllerPanel.navigationTracker.SnapAllHandIcons(GetDefaultButtonSelection());
        });

        preorderButton.OnSelectionConfirmed.AddListener(CommerceUtility.OpenStorePage);

        returnToMainMenuButton.OnSelectionConfirmed.AddListener((btn, playerIndex) =>
        {
            canvasGroup.blocksRaycasts = false;
            controllerPanel.Exit();
        });
    }

    public override void Show(UIButton activateBtn)
    {
        // Raycasts are switched back on here because the return button turns them off before
        // exiting.
        canvasGroup.blocksRaycasts = true;
        base.Show(activateBtn);
    }
}
