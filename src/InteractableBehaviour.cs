using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using Entitas.Unity;
using Entitas.CodeGeneration.Attributes;
using ProjectStar;

/// <summary>
/// Base for anything players can interact with: it tracks which player entities are in range,
/// checks conditions, and sends input presses out through relays and virtual hooks.
/// </summary>
public abstract class InteractableBehaviour : EntitasMono<GameEntity, GameContext>, IInteractable, IDialogueSpeaker
{
    [Tooltip("Drag drop data conditions for interaction to occur, if not fulfilled, deny icon will show")]
    public                List<BaseInteractionCondition> InteractableConditions = new();
    [Tooltip("if not fulfilled, interaction will not be possible and deny icon will NOT show")]
    public                List<BaseInteractionCondition> ValidateConditions     = new();

    public                bool                           flipAttachedIcon;
    [HideInInspector] public            HashSet<GameEntity>            currentObjs               = new(); //current triggered objs (there could be 2 players in the cave exit)
    public                Relay<GameEntity>              onInteractEvent           = new(); // used as common for any newly update wise event to dispatch (replaces OnInteract event, means listeners should have 1 frame to respond)
    public                Relay<GameEntity>              onInteractFirstFrameEvent = new(); // used as interact first frame event (appears listed in basic doUItween GO buttons), also i like to sacrifice some performance to make sure the call is clean when this is dispatched (meant for worldui controller so does not wish to hide it self and needs to do clean up first)
    public                Relay<GameEntity>              onInteractShortEvent      = new(); // used as interact short event (appears listed in basic doUItween GO buttons)
    public                Relay<GameEntity>              onInteractLongEvent       = new(); // used as interact long event (appears listed in basic doUItween GO buttons)
    public                bool                           interactionInputActionHeld;                  // this is pretty important for one time interactions like in the case of dialogue triggers, so stuff things like enemies can detect if the player is interacting with a dialogue trigger, instead of just wasting preciouis game resources running a Unit.IsObjectOnScreen comparison. Used in EnemyRaycast calculations in ECS.
    public                Relay                          onInteractSuccess  = new Relay();
    public                Relay                          onInteractableActive  = new Relay();
    public                InteractableTriggerType        triggerType               = InteractableTriggerType.ON_INTERACT;

    [Rewired.ActionIdProperty(typeof(RewiredConsts.Action))]
    public                int                            interactionInputActionID = 16;
    public                int                            priorityScore;
    [Tooltip("optional, if provided world UI btn will attach to this, else interactable transform will be used")]
    public                Transform                      worldUIButtonAttachParentOverride;
    public                bool                           overrideIcon;
    public                WorldUIButton.ButtonIcon       icon;

    [Tooltip("some cases like parrots don't need to show status feedback UI")]
    public                bool                           showInteractableStatusUIFeedback = true;
    public                bool                           showDenyInteractionUI = true;

    string interactionRichTextTag;

    protected abstract WorldUIButton.ButtonIcon  GetTriggerableInteractableType();

    public virtual bool IsOneTimeInteractable()
    {
        return false;
    }
    
    public bool contactTriggered
    {
        // triggerType is a flag set, so one interactable can react to both contact and interact
        // presses.
        get => triggerType.HasFlag(InteractableTriggerType.ON_TRIGGERENTER);
    }

    public bool interactTriggered
    {
        get => triggerType.HasFlag(InteractableTriggerType.ON_INTERACT);
    }

    public string GetInteractionRichTextTag()
    {
        // Looked up again while empty, so a tag not found earlier is retried on every call.
        if (string.IsNullOrEmpty(interactionRichTextTag))
        {
            CacheInteractionRichTextTag();
        }
        return interactionRichTextTag;
    }

    private void CacheInteractionRichTextTag()
    {
        var inputAction = Rewired.ReInput.mapping.GetAction(interactionInputActionID);
        foreach (var kvp in AddressableSingletonScriptableObject<RichTextTagDatabase>.Instance.dictionary)
        {
            // If several entries match, the last one found wins.
            if (String.Equals(inputAction.name, kvp.Value))
            {
                interactionRichTextTag = kvp.Key;
            }
        }
    }
    
    public virtual void OnTriggerEnterTriggered(Collider other)
    {
        if (contactTriggered && GetInteractableListeners() != null)
        {
            foreach (var listener in GetInteractableListeners())
            {
                listener.OnSourceTriggerEnter(this, other);
            }
        }
    }

    public virtual void OnTriggerExitTriggered(Collider other)
    {
        if (contactTriggered && GetInteractableListeners() != null)
        {
            foreach(var listener in GetInteractableListeners())
            {
                listener.OnSourceTriggerExit(this, other);
            }
        }
    }

    protected virtual IEnumerable<IInteractableListener> GetInteractableListeners() // hotfix for one time interaction isues
    {
        return null;
    }

    public void OnInteractPressed(GameEntity e)
    {
        // A held input ends the press here, before anything is dispatched.
        if (interactionInputActionHeld)
        {
            return;
        }
        if (e.isInteractBlocked)
        {
            return;
        }
        
        AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.worldUIButtonPress, Vector3.zero, float.PositiveInfinity);

        // The generic event goes out before the first-frame one, and both before OnInteract, so
        // listeners see them before any subclass effect such as a scene change.
        onInteractEvent.Dispatch(e);
        onInteractFirstFrameEvent.Dispatch(e);
        OnInteract(e);
    }

    public void OnInteractShortPressed(GameEntity e)
    {
        if (e.isInteractBlocked)
        {
            return;
        }
        
        AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.worldUIButtonPress, Vector3.zero, float.PositiveInfinity);

        onInteractEvent.Dispatch(e);
        onInteractShortEvent.Dispatch(e);
        OnInteractShort(e);
    }

    public void OnInteractLongPressed(GameEntity e)
    {
        if (e.isInteractBlocked)
        {
            return;
        }
        
        AudioContextExtensions.PlaySound(Contexts.sharedInstance.audio, AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.worldUIButtonPress, Vector3.zero, float.PositiveInfinity);

        onInteractEvent.Dispatch(e);
        onInteractLongEvent.Dispatch(e);
        OnInteractLong(e);
    }

    public virtual void OnInteract(GameEntity e)
    {
        // Success is flagged before listeners and the state controller run, so onInteractSuccess
        // fires first.
        FlagSuccessfulInteraction();

        if (interactTriggered && GetInteractableListeners() != null)
        {
            foreach(var listener in GetInteractableListeners())
            {
                listener.OnSourceInteractTriggered(this);
            }
        }
        if (interactTriggered && this.TryGetComponent(out InteractableStateController ctrl))
        {
            ctrl.AdvanceState();
        }
    }
    
    public virtual void OnInteractShort(GameEntity e)
    {
        
    }

    public virtual void OnInteractLong(GameEntity e)
    {
        
    }

    protected virtual void Awake()
    {
        if(this.TryGetComponent(out InteractableStateController ctrl))
        {
            // Added with false as the second argument, so state updates reach
            // OnInteractableStateUpdated.
            ctrl.onStateUpdated.AddListener(OnInteractableStateUpdated, false);
        }

        // Cached early; GetInteractionRichTextTag looks again later if no tag matched.
        CacheInteractionRichTextTag();
    }

    protected override void Link(GameEntity entity)
    {
        entity.AddTransform(transform);
        entity.AddInteractable(true, this);
        // The entity gets this same set, not a copy, so adding or removing players here shows on
        // the entity.
        entity.AddTriggerHashSet(currentObjs);

        if (flipAttachedIcon)
        {
            entity.ReplaceWorldUIButtonAttachFlipSprite(true);
        }

        if (worldUIButtonAttachParentOverride)
        {
            entity.AddWorldUIButtonAttachParent(worldUIButtonAttachParentOverride);
        }
        
        // The prompt icon is only set when interaction by button press is enabled.
        if (triggerType.HasFlag(InteractableTriggerType.ON_INTERACT))
        {
            if (overrideIcon)
            {
                entity.AddTriggerableInteractableType(icon);
            }
            else
            {
                entity.AddTriggerableInteractableType(GetTriggerableInteractableType());
            }
        }
    }

    protected virtual void OnDisable()
    {
        // Stopping coroutines here also cancels any pending downtime reset, so disabling and
        // re-enabling does not restore the reset.
        StopAllCoroutines();

        var ent = GetLinkedEntity();
        if (ent != null)
        {
            if (ent.hasInteractable)
            {
                ent.interactable.enabledState = false;
            }
            if (ent.hasInteractableStatus)
            {
                ent.interactableStatus.triggered = false;
            }
        }
        currentObjs.Clear();

        // Status update events still queued for this entity are destroyed, so none act on an
        // interactable that is now inactive.
        foreach (var statusUpdatedEvent in Contexts.sharedInstance.game.GetGroup(GameMatcher.InteractableStatusUpdatedEvent))
        {
            if (statusUpdatedEvent.interactableStatusUpdatedEvent.interactableOwnerEntity == ent)
            {
                statusUpdatedEvent.isDestroyed = true;
            }
        }
    }

    protected override void OnEnable()
    {
        // Assumes a linked entity has the Interactable component, which Link adds.
        base.OnEnable();

        var ent = GetLinkedEntity();
        if (ent != null)
        {
            ent.interactable.enabledState = true;
        }
        
        this.onInteractableActive.Dispatch();
    }

    public void FlagSuccessfulInteraction()
    {
        var ent = GetLinkedEntity();
        if (ent != null && ent.hasInteractableStatus)
        {
            ent.interactableStatus.successfulInteraction = true;
        }
        this.onInteractSuccess.Dispatch();
    }

    protected virtual void FlagInteractionOver() { }

    /// <summary>
    /// Do not use unless you know what you are doing and how it affects the whole world and logic Wtf?
    /// Normally used in doors or stuff that opens once or damges you, some stuff has a cooldown timer after a child sets it off, really general code, please use this beackuse of some complicated
    /// game designs that requires overallintegrity
    /// </summary>
    public virtual void ResetInteractivity()
    {
        currentObjs.Clear();

        if (this.gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine(ResetInteractivityRoutine());
        }
    }

    /// <summary>
    /// Skips the downtime and the readiness checks, making the interactable usable at once.
    /// </summary>
    protected void ForceInteractivityAvailable()
    {
        StopAllCoroutines();
        var ent = GetLinkedEntity();
        if (ent != null)
        {
            ent.interactable.enabledState = true;
        }
        OnInteractivityPostDowntimeReactivated();
        this.onInteractableActive.Dispatch();
    }

    public virtual float GetDowntimeDuration()
    {
        return 0f;
    }
    
    /// <summary>
    /// Waits for readiness, then the downtime, then re-enables. The downtime is read before the
    /// wait, so a change during the wait is ignored.
    /// </summary>
    private IEnumerator ResetInteractivityRoutine()
    {
        //wait 1 frame to finish destruction of objs and do stuff
        yield return null;

        float downTime = GetDowntimeDuration();

        while (!ReadyForInteractivityReset())
        {
            yield return null; // wait another frame, we checke if player is between 2 target here, and if this check is placed in some late frame, sometins the player technically have not left yet thie trigger (as in its OnTriggerExit has not been called)
        }

        // The downtime counts only after readiness, so a 2s downtime after a 5s dialogue
        // re-enables about 7s after the reset.
        yield return new WaitForSeconds(downTime);

        var ent = GetLinkedEntity();
        if (ent != null)
        {
            ent.interactable.enabledState = true;
        }

        this.OnInteractivityPostDowntimeReactivated();

        this.onInteractableActive.Dispatch();
    }

    protected virtual void OnInteractivityPostDowntimeReactivated() { }
    
    /// <summary>
    /// Extremely buggy, might not use, since this kind of requires us to only check speaker after dialogue until the next dialogue, 
    /// TBH a very intrinsic check for speaker but im unable to see a massive game wide bug that this would fix now.
    /// I guess this would fit but chanes of stuff going wrong and being buggy gameplay is really high
    /// </summary>
    /// <param name="prevState"></param>
    protected virtual void OnInteractableStateUpdated(InteractableState prevState) { }

    /// <summary>
    /// True only when this object isn't an active dialogue speaker and input is back in the World
    /// state.
    /// </summary>
    public virtual bool ReadyForInteractivityReset()
    {
        // if player in between dialogue (since OnInteract will only occur after dialogue is done, this ensures that the interactivity reset will only commence after the player is out of a dialogue session)
        var speaker = GetComponent<IDialogueSpeaker>();
        if (speaker != null && Contexts.sharedInstance.game.GetEntityWithDialogueSpeaker(speaker) != null)
        {
            return false;
        }
        
        if(InputContextExtensions.GetCurrentInputState(Contexts.sharedInstance.input) != InputState.World)
        {
            return false; // ring etc nonworld ui is coming in so block
        }

        return true;
    }

    /// <summary>
    /// Decides whether the world UI prompt should show: not under a global block, not when every
    /// player in range is blocked, all validate conditions pass, and the object is on screen.
    /// </summary>
    public virtual bool CanValidate(Contexts contexts, out BaseInteractionCondition failedCondition)
    {
        failedCondition = null;

        if (Contexts.sharedInstance.game.isGlobalInteractBlocked)
        {
            return false;
        }
        
        // if all characters are blocking, then no need to show world UI
        bool allTriggeredAreBlocked = true;
        foreach(var entity in currentObjs)
        {
            if (!entity.isInteractBlocked)
            {
                allTriggeredAreBlocked = false;
                break;
            }
        }

        if (allTriggeredAreBlocked)
        {
            return false;
        }

        foreach (var v in ValidateConditions)
        {
            // Null entries are skipped so empty list slots in the inspector don't block
            // interaction.
            if (v == null)
            {
                continue;
            }

            if (!v.Validate(this, currentObjs))
            {
                failedCondition = v;
                return false;
            }
        }

        if (GameplayHelper.IsObjectOutOfViewport(this.gameObject.transform.position)) // only show UI when is showing
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only interactable conditions are checked here; the first one that fails is returned so its
    /// deny reason can be shown.
    /// </summary>
    public virtual bool CanInteract(Contexts contexts, out BaseInteractionCondition failedCondition)
    {
        failedCondition = null;

        foreach (var v in InteractableConditions)
        {
            if (v == null)
            {
                continue;
            }

            if (!v.Validate(this, currentObjs))
            {
                failedCondition = v;
                return false;
            }
        }

        return true;
    }

    public virtual void AddCollidedObj(GameEntity e)
    {
        GameEntity thisLinkedEnt = GetLinkedEntity();
        // A disabled interactable ignores new arrivals; it has no null guard, so it must be linked
        // before collisions come in.
        if (thisLinkedEnt.interactable.enabledState == false)
        {
            return;
        }

        // Only active player characters count, and the hash set keeps a player from being added
        // twice.
        if (!currentObjs.Contains(e) && e.isPlayerCharacter && !e.isInactive)
        {
            currentObjs.Add(e);

            if (thisLinkedEnt.hasInteractableStatus == false)
            {
                // The first arrival creates the status with itself as the only target; later
                // arrivals raise an update event.
                thisLinkedEnt.AddInteractableStatus(true, new() { e }, InteractableAcceptDenyState.Unset, false);
            }
            else
            {
                thisLinkedEnt.interactableStatus.triggeredTargetEntities.Add(e);

                var evt = Contexts.sharedInstance.game.CreateEntity();
                evt.AddInteractableTriggeredTargetEntitiesUpdatedEvent(thisLinkedEnt, e);
            }
        }
    }

    public virtual void RemoveCollidedObj(GameEntity e)
    {
        if (!currentObjs.Contains(e))
        {
            return;
        }
        currentObjs.Remove(e);

        // When the last player leaves, the status is removed and coroutines stop, which also
        // cancels a pending reset.
        if (currentObjs.Count == 0) // no longer in range of any characters
        {
            GameEntity selfEnt = this.gameObject.GetEntityLink().entity as GameEntity;
            if (selfEnt.hasInteractableStatus)
            {
                selfEnt.interactableStatus.triggeredTargetEntities.Clear();
                selfEnt.RemoveInteractableStatus();
                StopAllCoroutines();
            }
        }
        else
        {
            GameEntity selfEnt = this.gameObject.GetEntityLink().entity as GameEntity;
            if (selfEnt.hasInteractableStatus)
            {
                selfEnt.interactableStatus.triggeredTargetEntities.Remove(e);
                // When one player leaves and another stays, the first remaining entity becomes the
                // main target; a HashSet has no set order, so which one comes first isn't fixed.
                GameEntity newMainEnt = selfEnt.interactableStatus.triggeredTargetEntities.FirstOrDefault();

                var evt = Contexts.sharedInstance.game.CreateEntity();
                evt.AddInteractableTriggeredTargetEntitiesUpdatedEvent(selfEnt, newMainEnt);
            }
        }
    }
}
