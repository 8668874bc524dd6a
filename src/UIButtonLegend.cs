using System;
using System.Linq;
using System.Text;
using Entitas;
using Rewired;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the glyph for one input action and refreshes it when controllers change, panels show, or a
/// UI command arrives.
/// </summary>
public class UIButtonLegend : EntitasMono<GUIEntity, GUIContext>, IUIPanelDisplayStatusListener, IUICommandListener
{
    [Rewired.ActionIdPropertyAttribute(typeof(RewiredConsts.Action))]
    public int interactionInputActionID = 16;
    [Tooltip("if used as a horizontal/vertical input")]
    public bool combinedMovementButton = false;
    
    public bool showAllPossibleGlpyh = true;

    public TextMeshProUGUI buttonPrompt;
    [Tooltip("show all glpyhs depending on type of controllers/KBM attached")]
    public bool showGlpyhForAllPlayers = false;
    
    [Tooltip(" weapon swap button UI legend needs specific context")]
    public int specificPlayerUsage = -1; //has to be a specific playerId, very specific purpose

    private string interactionRichTextTag;

    public bool haltRefresh; //keep it off unless needed, expensive performance task, the whole button rich texts etc

    public Relay onButtomPromptContentUpdated = new Relay();
    
    private void Awake()
    {
        CacheInteractionRichTextTag();
        
        // Static Rewired events; they are removed in OnDestroy so a destroyed legend is not
        // called.
        Rewired.ReInput.ControllerConnectedEvent += ControllerConnectedEvent;
        Rewired.ReInput.ControllerDisconnectedEvent += ControllerDisconnectedEvent;
    }
    
    protected override void Link(GUIEntity entity)
    {
        entity.AddUIButtonLegend(this);
    }

    private void Start()
    {
        var entity_iPanel = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (entity_iPanel != null)
        {
            entity_iPanel.AddUIPanelDisplayStatusListener(this);
        }
        
        foreach (var _entity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UpgradePanel))
        {
            _entity.AddUIPanelDisplayStatusListener(this);
        }
        
        //one time instantiate, not global for all scenes/panels to listen to
        var gUIContext = Contexts.sharedInstance.gUI;
        // Marks the owner entity as present before fetching it, so the listener can attach.
        gUIContext.isUICommandOwner = true;
        var entityOwner = gUIContext.uICommandOwnerEntity;
        entityOwner?.AddUICommandListener(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        
        var entity_iPanel = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (entity_iPanel != null && entity_iPanel.hasUIPanelDisplayStatusListener)
        {
            entity_iPanel.RemoveUIPanelDisplayStatusListener(this);
        }
        
        foreach (var _entity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UpgradePanel).GetEntities())
        {
            if (_entity.hasUIPanelDisplayStatusListener)
            {
                _entity.RemoveUIPanelDisplayStatusListener(this);
            }
        }

        //one time instantiate, not global for all scenes/panels to listen to
        var gUIContext = Contexts.sharedInstance.gUI;
        var entityOwner = gUIContext.uICommandOwnerEntity;
        if (entityOwner != null && entityOwner.hasUICommandListener)
        {
            entityOwner.RemoveUICommandListener(this);
        }
        
        Rewired.ReInput.ControllerConnectedEvent -= ControllerConnectedEvent;
        Rewired.ReInput.ControllerDisconnectedEvent -= ControllerDisconnectedEvent;
    }

    string GetInteractionRichTextTag()
    {
        // The tag is looked up again on each call while it stays empty, for example when the
        // action was not found.
        if (string.IsNullOrEmpty(interactionRichTextTag))
        {
            CacheInteractionRichTextTag();
        }
        
        return interactionRichTextTag;
    }

    protected virtual void CacheInteractionRichTextTag()
    {
        var act = ReInput.mapping.GetAction(interactionInputActionID);
        
        if (act == null) return;

        foreach (var key in AddressableSingletonScriptableObject<RichTextTagDatabase>.Instance.dictionary)
        {
            // Matches on the action name. If several entries match, the last one found wins.
            if (string.Equals(act.name, key.Value))
            {
                interactionRichTextTag = key.Key;
            }
        }
    }
    
    void ControllerConnectedEvent(ControllerStatusChangedEventArgs obj)
    {
        // Controller changes always refresh for interactor 0, so a legend tied to another player
        // through specificPlayerUsage ignores them.
        RefreshButtonPrompt(0, obj.controller);
    }

    void ControllerDisconnectedEvent(ControllerStatusChangedEventArgs obj)
    {
        //after disconnecting, if no controllers, then revert to keyboard mode for player 1
        if (ReInput.controllers.joystickCount == 0 && ControllerManager.Instance.GetKBMPlayerID() != -1)
            RefreshButtonPrompt(0, ReInput.controllers.Keyboard);
    }

    public void UpdateInteractionInputActionID(int newID, int playerID)
    {
       interactionRichTextTag = string.Empty;
       interactionInputActionID = newID;
       CacheInteractionRichTextTag();
       
       specificPlayerUsage = playerID;
       RefreshButtonPrompt(playerID);
    }
    
    //interactorID is the context that calls this legend. eg. the player's combat entity's weapon swapping interaction type that triggers a refresh on this legend
    //it results in this legend to update its prompt based on what the interactorID input look like, eg their controller inputs used for e.g. weapon swapping
    //not always 'player', for example if the legend is portions of the shop, the interactorID could be the shops player entity, and  it will replace the glyph icon with what custom controls the players altered
    public virtual void RefreshButtonPrompt(int interactorID = 0, Controller specificController = null)
    {
        if (haltRefresh) return;
        
        if (showGlpyhForAllPlayers)
        {
            var stringFormater = new StringBuilder();

            //combined key presses - get all players
            var playersGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
            
            var hasControllers = true;
            foreach (var e in playersGroup)
            {
                if (ReInput.players.GetPlayer(e.playerId.value).controllers.Controllers.Count() <= 0)
                {
                    hasControllers = false;
                }
            }

            var count = 0;
            foreach (var _entity in playersGroup.GetEntities())
            {
                string substring = RichTextSpriteHelper.ReplaceRichTextSpriteTags(GetInteractionRichTextTag(), _entity.playerId.value);

                stringFormater.Append(substring);
                count++;
                
                // A "/" is inserted only after the first player, and only when every player has a
                // controller. Example: three players give "A/BC" before duplicates are removed.
                if (count == 1 && count != playersGroup.count)
                {
                    if (hasControllers)
                        stringFormater.Append("/");
                }
            }
            
            //remove duplicates
            buttonPrompt.text = RichTextSpriteHelper.RemoveDuplicateButtonGlyphEntries(stringFormater.ToString()).ToString();

            onButtomPromptContentUpdated?.Dispatch();

            return;
        }

        //if the caller is not the specific player assignment for this legend, just disregard the whole instance as it doesnt mean anything anyways
        if (specificPlayerUsage >= 0 && specificPlayerUsage != interactorID)
            return;
        
        string buttonGlyph = RichTextSpriteHelper.ReplaceRichTextSpriteTags(GetInteractionRichTextTag(), interactorID, specificController, showAllPossibleGlpyh, false);
        
        // An empty glyph keeps the previous prompt text instead of blanking it.
        if (string.IsNullOrWhiteSpace(buttonGlyph) || 
           string.IsNullOrEmpty(buttonGlyph))
            return;
        
        buttonPrompt.text = buttonGlyph;

        onButtomPromptContentUpdated?.Dispatch();
    }

    public virtual void RefreshAllButtonPrompts(bool ignoreMouse = true) //used where this entire legend depends on specific controllerIds
    {
        if (haltRefresh) return;
        
        var stringFormater = new StringBuilder();
        int count = 0;
            
        //combined key presses - get all players and their controllers
        foreach (var _entity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).GetEntities())
        {
            //all joysticks on that player
            int playerId = _entity.playerId.value;
            var player = ReInput.players.GetPlayer(playerId);
            if (player != null)
            {
                foreach (var controller in player.controllers.Controllers)
                {
                    // Mouse controllers are skipped by default, since the mouse icon is handled
                    // elsewhere.
                    if (!ignoreMouse || controller.type != ControllerType.Mouse)
                    {
                        if (count != 0)
                            stringFormater.Append('/');
                        
                        //if its not mouse (drop the mouse as we've managed icon manually elsewhere) combined the first found glpyh
                        string substring = RichTextSpriteHelper.ReplaceRichTextSpriteTags(GetInteractionRichTextTag(), 0, controller);

                        stringFormater.Append(substring);
                        count++;
                    }
                }
            }
        }

        buttonPrompt.text = stringFormater.ToString();
        
        onButtomPromptContentUpdated?.Dispatch();
    }

    public void OnUIPanelDisplayStatus(GUIEntity entity, bool isShowing)
    {
         if (isShowing)
         {
             RefreshButtonPrompt();
         }
    }

    //legend UI for moves that belong to a common player index (not mouse mode)
    public void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
    {
        int playerId = 0;
        // A command with no player refreshes as player 0.
        if (player != null && player.hasPlayerId) //if empty player, its considered to be the 'default/global' legend UI, playerId = 0 already, set before this earlier
        {
            playerId = player.playerId.value;
        }
       
        RefreshButtonPrompt(playerId);
    }
}
