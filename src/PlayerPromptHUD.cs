/*
 * Shows one button prompt at a time (ship disembark, inventory, fast forward, skip video) and
 * cross-fades between prompts through a single CanvasGroup. ShowPlayerPrompt fades out whatever is
 * visible, then ShowPromptDisplay runs from that fade's completion: it looks up the matching table
 * row, points the button legend at the row's input action, sets the localized text and the
 * hold-progress widgets, and fades back in. HidePlayerPrompt fades out, then
 * HidePlayerPromptImmediate clears the current type and disables the canvas. Each show and hide
 * resets the Timer on the linked GUI entity. The disembark prompt also hides itself when the
 * player ship entity is destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Entitas;
using ProjectStar.Localization;
using Rewired;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class PlayerPromptHUD : EntitasMono<GUIEntity, GUIContext>, ISceneChangeStatusListener
{
    /// <summary>
    /// One inspector row per prompt type, found with List.Find on promptType, so when two rows
    /// share a type the first one wins.
    /// </summary>
    [System.Serializable]
    public class PlayerPromptUIInfo
    {
        public Sprite displaySprite;

        public PlayerPromptType promptType;

        /// <summary>
        /// Decides whether holdFillImage is shown while this prompt is up.
        /// </summary>
        public bool showHoldProgress;

        /// <summary>
        /// Only when this is set does RefreshHoldBtnIcons turn on any of the three hold icons.
        /// </summary>
        public bool holdButton;
        
        /// <summary>
        /// Passed to buttonLegend.UpdateInteractionInputActionID together with the resolved player
        /// ID.
        /// </summary>
        [ActionIdProperty(typeof(RewiredConsts.Action))]
        public int interactionInputActionID = 16;
    }

    /// <summary>
    /// Null means no prompt: passing it to ShowPlayerPrompt fades out and then hides instead of
    /// showing anything.
    /// </summary>
    public enum PlayerPromptType
    {
        Null = 0,
        ShipDisembark = 1,
        Inventory = 2,
        FastForward = 3,
        SkipVideo = 4
    }

    public List<PlayerPromptUIInfo> playerPromptUIInfoTable = new List<PlayerPromptUIInfo>();

    public CanvasGroup displayCanvasGroup;

    public TMPro.TextMeshProUGUI promptButtonPrompt;
    public TMPro.TextMeshProUGUI promptDisplayPlaceHolderText;
    public UIButtonLegend buttonLegend;

    /// <summary>
    /// Used for both the fade-out and the fade-in, so a full swap takes two fades, 0.6 seconds at
    /// this value.
    /// </summary>
    private float fadeDuration = 0.3f;

    public Canvas canvas;

    public Image holdFillImage;

    public float holdDisplayPlayStationAnchorYPos;

    public RectTransform holdIconRectTransform;

    public GameObject holdBtnIconSinglePlayer;
    public GameObject holdBtnIconP1;
    public GameObject holdBtnIconP2;

    public Transform displayRoot;

    /// <summary>
    /// Set to Null at the start of every show and only given the real type once the fade-in starts,
    /// so during a swap this reads Null.
    /// </summary>
    public PlayerPromptType currDisplayedPromptType { get; private set; }

    private void Awake()
    {
        currDisplayedPromptType = PlayerPromptType.Null;
        // Starts fully transparent; the canvas is disabled only if an entity is already linked.
        HidePlayerPromptImmediate();
        ControllerManager.Instance.OnControllerCountChanged.AddListener(OnControllerCountChanged, false);
    }

    private void Start()
    {
        FrameworkContext frameworkContext = Contexts.sharedInstance.framework;
        if ((frameworkContext.sceneCommandOwnerEntity != null))
        {
            frameworkContext.sceneCommandOwnerEntity.AddSceneChangeStatusListener(this);
        }
        if ((buttonLegend != null))
        {
            // RefreshHoldBtnIcons reads the legend's text, so the icons are refreshed whenever
            // that text changes. The handler ignores the count it is passed.
            buttonLegend.onButtomPromptContentUpdated.AddListener((() => {
                int count = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count;
                OnControllerCountChanged(count);
            }));
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        FrameworkContext frameworkContext = Contexts.sharedInstance.framework;
        // Removal is skipped when the owner entity is gone or no longer has the listener
        // component.
        if ((frameworkContext.sceneCommandOwnerEntity != null)
            && frameworkContext.sceneCommandOwnerEntity.hasSceneChangeStatusListener)
        {
            frameworkContext.sceneCommandOwnerEntity.RemoveSceneChangeStatusListener(this);
        }
    }

    protected override void Link(GUIEntity entity)
    {
        // Registers this HUD, a Timer starting at zero, the canvas, and displayRoot's current
        // local scale for camera-preset scaling.
        entity.ReplacePlayerPromptHUD(this);
        entity.AddTimer(0f);
        entity.AddCanvas(canvas);
        entity.AddScaleCache(displayRoot.localScale);
        entity.AddCameraPresetScaleDisplayRoot(displayRoot);
    }

    public void ShowPlayerPrompt(PlayerPromptType playerPromptType, int playerID = 0)
    {
        // During a cutscene only FastForward and Null get through; any other request is dropped
        // without changing the display.
        if (Contexts.sharedInstance.game.isInCutscene
            && playerPromptType != PlayerPromptType.FastForward
            && playerPromptType != PlayerPromptType.Null)
        {
            return;
        }
        
        GUIEntity playerPromptHUDEntity = GetLinkedEntity();
        if ((playerPromptHUDEntity != null))
        {
            // The canvas is enabled before fading so that both the fade-out and the later fade-in
            // are visible.
            playerPromptHUDEntity.canvas.value.enabled = true;
        }

        GUIEntity guiEntity = Contexts.sharedInstance.gUI.playerPromptHUDEntity;
        if ((guiEntity != null) && guiEntity.hasTimer)
        {
            guiEntity.timer.elapsed = 0f;
        }

        currDisplayedPromptType = PlayerPromptType.Null;
        // Killing first also cancels a pending fade-out's OnComplete. For example, if Inventory
        // and then FastForward are requested within 0.3 seconds, only FastForward is ever
        // displayed.
        displayCanvasGroup.DOKill();
        displayCanvasGroup
            .DOFade(0f, fadeDuration)
            .OnComplete((() => {
                this.ShowPromptDisplay(playerPromptType, playerID);
            }));

        if (playerPromptType == PlayerPromptType.ShipDisembark)
        {
            GameEntity playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
            if (playerShipEntity != null)
            {
                // Removing before adding keeps repeated disembark prompts from stacking handlers
                // on the same ship entity.
                playerShipEntity.OnDestroyEntity -= OnPlayerShipEntityDestroyed;
                playerShipEntity.OnDestroyEntity += OnPlayerShipEntityDestroyed;
            }
        }
    }

    public void UpdatePlayerPromptHold(float param)
    {
        // Image.fillAmount clamps to 0..1, so a hold fraction should be passed in that range.
        holdFillImage.fillAmount = param;
    }

    private void OnPlayerShipEntityDestroyed(IEntity entity)
    {
        HidePlayerPrompt();

        // Unsubscribes from the entity that was destroyed and also from the current player ship,
        // which may be a different entity.
        entity.OnDestroyEntity -= OnPlayerShipEntityDestroyed;
        
        GameEntity playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShipEntity != null)
        {
            playerShipEntity.OnDestroyEntity -= OnPlayerShipEntityDestroyed;
        }
    }

    public void HidePlayerPrompt()
    {
        GameEntity playerShipEntity = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShipEntity != null)
        {
            playerShipEntity.OnDestroyEntity -= OnPlayerShipEntityDestroyed;
        }
        // SetUpdate(true) runs this fade on unscaled time, so the hide still completes while the
        // time scale is zero. The show fades use the default scaled time.
        displayCanvasGroup.DOKill();
        displayCanvasGroup
            .DOFade(0f, fadeDuration)
            .OnComplete((() => {
                HidePlayerPromptImmediate();
            }))
            .SetUpdate(true);
    }

    private void HidePlayerPromptImmediate()
    {
        // Assumes the linked entity carries the Timer added in Link, because the timer is read
        // without a hasTimer check.
        displayCanvasGroup.DOKill();
        currDisplayedPromptType = PlayerPromptType.Null;
        displayCanvasGroup.alpha = 0f;

        GUIEntity playerPromptHUDEntity = GetLinkedEntity();
        if ((playerPromptHUDEntity != null))
        {
            playerPromptHUDEntity.timer.elapsed = 0f;
            playerPromptHUDEntity.canvas.value.enabled = false;
        }
    }

    private ScriptLocalizedTerms MapPlayerPromptTypeToLocalizedTerm(PlayerPromptType promptType)
    {
        // Null and any unlisted type fall back to the inventory term.
        switch (promptType)
        {
            case PlayerPromptType.Inventory:
                return ScriptLocalizedTerms.PLAYER_PROMPT_INVENTORY;
            case PlayerPromptType.ShipDisembark:
                return ScriptLocalizedTerms.PLAYER_PROMPT_DISEMBARK;
            case PlayerPromptType.FastForward:
                return ScriptLocalizedTerms.PLAYER_PROMPT_FASTFORWARD;
            case PlayerPromptType.SkipVideo:
                return ScriptLocalizedTerms.PLAYER_PROMPT_SKIPVIDEO;
        }
        return ScriptLocalizedTerms.PLAYER_PROMPT_INVENTORY;
    }

    private void ShowPromptDisplay(PlayerPromptType promptType, int playerID = 0)
    {
        if (promptType == PlayerPromptType.Null)
        {
            // A Null request ends up here after the fade-out and hands off to the normal hide.
            HidePlayerPrompt();
            return;
        }

        // The type is recorded before the lookup, so when no table row exists the type stays set
        // while alpha remains at zero.
        currDisplayedPromptType = promptType;
        PlayerPromptUIInfo displayInfo = playerPromptUIInfoTable.Find(item => item.promptType == promptType);
        if (displayInfo == null)
        {
            return;
        }

        if (promptType == PlayerPromptType.ShipDisembark)
        {
            // The caller's player ID is replaced by the single player aboard the ship, or by 0.
            playerID = GetShipDisembarkPlayerID();
        }
        
        buttonLegend.UpdateInteractionInputActionID(displayInfo.interactionInputActionID, playerID);

        // The text is rebuilt immediately with ForceMeshUpdate rather than on TextMesh Pro's later
        // update.
        promptDisplayPlaceHolderText.text = LocalizationTools.TranslateOrDefault(MapPlayerPromptTypeToLocalizedTerm(displayInfo.promptType));
        promptDisplayPlaceHolderText.gameObject.SetActive(true);
        promptDisplayPlaceHolderText.ForceMeshUpdate();

        displayCanvasGroup.DOKill();
        displayCanvasGroup.DOFade(1f, fadeDuration);

        // Clears hold progress left over from the previous prompt.
        holdFillImage.fillAmount = 0f;
        // Called after the legend has been given the new action, because the icon choice reads the
        // legend's prompt text.
        RefreshHoldBtnIcons(displayInfo);
        holdFillImage.gameObject.SetActive(displayInfo.showHoldProgress);

        GUIEntity playerPromptHUDEntity = GetLinkedEntity();
        if ((playerPromptHUDEntity != null))
        {
            playerPromptHUDEntity.timer.elapsed = 0f;
        }
    }

    private int GetShipDisembarkPlayerID()
    {
        IGroup<GameEntity> playerInShipGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.InShip);

        // Returns that player's ID only when exactly one entity is in the ship and it has a
        // PlayerId. With two players aboard, or none, the result is 0.
        if (playerInShipGroup.count == 1)
        {
            foreach (var playerEntity in playerInShipGroup)
            {
                if (playerEntity.hasPlayerId)
                {
                    return playerEntity.playerId.value;
                }
            }
        }
        return 0;
    }
    
    public void OnSceneChangeStatus(FrameworkEntity entity, SceneChangeStatus status)
    {
        // When a scene transition intro ends, the prompt is hidden unless a cutscene is running.
        if (status == SceneChangeStatus.TransitIntroEnd)
        {
            if (Contexts.sharedInstance.game.isInCutscene == false)
            {
                HidePlayerPrompt();
            }
        }
    }

    private void OnControllerCountChanged(int controllerCount)
    {
        PlayerPromptUIInfo targetPromptInfo = null;
        // Only the skip-video and fast-forward prompts have their icons refreshed; for any other
        // type, Null included, nothing is found and the method returns.
        if (currDisplayedPromptType == PlayerPromptType.SkipVideo)
        { 
            targetPromptInfo = playerPromptUIInfoTable.Find(item => item.promptType == PlayerPromptType.SkipVideo);
        }
        else if (currDisplayedPromptType == PlayerPromptType.FastForward)
        {
            targetPromptInfo = playerPromptUIInfoTable.Find(item => item.promptType == PlayerPromptType.FastForward);
        }
        if (targetPromptInfo == null)
        {
            return;
        }
        
        RefreshHoldBtnIcons(targetPromptInfo);
    }

    private void RefreshHoldBtnIcons(PlayerPromptUIInfo entry)
    {
        // The development flag hides all three hold icons, whatever the prompt.
        if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableGlyphs)
        {
            holdBtnIconSinglePlayer.SetActive(false);
            holdBtnIconP1.SetActive(false);
            holdBtnIconP2.SetActive(false);
            return;
        }
        
        // The number of '/'-separated parts in the legend text picks the layout. For example, "A"
        // gives 1 and shows the single-player icon, while "A / B" gives 2 and shows the P1 and P2
        // icons. Nothing is shown unless holdButton is set.
        int splitCount = buttonLegend.buttonPrompt.text.Split('/').Count();
        holdBtnIconSinglePlayer.SetActive(entry.holdButton && (splitCount <= 1));
        holdBtnIconP1.SetActive(entry.holdButton && (splitCount > 1));
        holdBtnIconP2.SetActive(entry.holdButton && (splitCount > 1));
    }
}
