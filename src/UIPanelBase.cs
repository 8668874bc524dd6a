/*
 * Base for UI panels shown as a sequence of display steps, linked to a GUI entity whose display
 * status records whether the panel is showing. A subclass's Show calls PreShowInit, which
 * registers for UI commands and pushes an input state, then ShowIntro plays intro animations or an
 * Animator trigger; once they finish, MainDisplayRoutine starts ShowRoutine, which steps the panel
 * either on a timer or per UI command. AdvanceStep increments the step and, once IsCompleted
 * holds, CompletePresentation runs HideOutro, whose end calls Cleanup to pop input states, fire
 * the completion relay and hide the canvas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using ProjectStar;
using ProjectStar.Localization;
using Rewired;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.Serialization;
using ProjectStar.UI;

public abstract class UIPanelBase : EntitasMono<GUIEntity, GUIContext>,
    IUICommandListener
{
    [Tooltip("Advance this panel display based on input")]
    public bool advanceByInput = true;
    [Tooltip("Do we show the underlay black mask")]
    public bool requireUnderlay = true;
    [Tooltip("small buffer before allowing skip dialogue input")]
    public float allowInputDelay;
    /// <summary>
    /// False from PreShowInit until ShowRoutine's delay ends, and cleared again in HideOutro;
    /// OnUICommand ignores input while it is false.
    /// </summary>
    protected bool allowInput;
    public Animator animator;
    public List<UIAnimBase> introAnims = new List<UIAnimBase>();
    public List<UIAnimBase> outroAnims = new List<UIAnimBase>();
    public RectTransform translationRoot;
    public TMPro.TextMeshProUGUI buttonPrompt;
    
    /// <summary>
    /// -1 means nothing shown yet and the first AdvanceStep moves it to 0; with the default
    /// IsCompleted (&gt;= 1) the second advance completes the panel.
    /// </summary>
    protected int currDisplayStep;
    /// <summary>
    /// Rich-text tag that PreShowInit rewrites for the interactor into the button prompt text.
    /// </summary>
    private string buttonPromptInputRichTextTagCache = "<BTN_UISUBMIT>";
    /// <summary>
    /// Holds the Show completion callback; Cleanup dispatches it, and completion calls passing
    /// broadcastCompletion false empty it first.
    /// </summary>
    protected Relay callbackRelay = new Relay();
    /// <summary>
    /// Outro callback kept while an Animator outro plays, taken and cleared by
    /// UIPanelOutroComplete.
    /// </summary>
    private Action pendingOutroComplete;
    public float displayDuration;

    [Tooltip("only shuts down after manually closing it")]
    public bool showForever;
        
    public RectTransform contentRoot;

    public Relay OnPreShowCompletedEvt = new Relay();
    public Relay onHideOutroCompletedEvt = new Relay();

    #region Virtual Methods

    /// <summary>
    /// Seconds ShowRoutine waits between timed steps; a negative value stops the timed loop after
    /// the current step and leaves the panel up.
    /// </summary>
    protected virtual float GetStepDuration()
    {
        return displayDuration;
    }

    /// <summary>
    /// When true, the System input state is pushed rather than UI, and Cleanup pops the matching
    /// state.
    /// </summary>
    protected virtual bool CanAdvanceBySystemInput()
    {
        return false;
    }

    protected virtual void OnPreShowCompleted()
    {
        MainDisplayRoutine();
    }

    #endregion

    /// <summary>
    /// True during intro and outro; CompletePresentation is ignored while it is set,
    /// ForceCompletePresentation is not.
    /// </summary>
    public bool isAnimating { get; protected set; }

    protected virtual void OnDisable()
    {
        UnregisterUICommandListener();
    }

    /// <summary>
    /// Only panels with advanceByInput registered in PreShowInit, so only they unregister here.
    /// </summary>
    private void UnregisterUICommandListener()
    {
        if (advanceByInput)
        {
            var entity = Contexts.sharedInstance.gUI.uICommandOwnerEntity;
            if (entity != null && entity.hasUICommandListener)
            {
                entity.RemoveUICommandListener(this);
            }
        }
    }

    /// <summary>
    /// Starts the canvas disabled and adds a not-showing display status, which PreShowInit and
    /// OnUICommand read without checking that it exists.
    /// </summary>
    protected override void Link(GUIEntity entity)
    {
        var canvas = gameObject.GetComponent<Canvas>();
        if (canvas)
        {
            canvas.enabled = false;
            entity.AddCanvas(canvas);
        }

        entity.AddUIPanelDisplayStatus(false);
        entity.AddUIPanelBaseView(this);
        entity.AddRectTransform(GetComponent<RectTransform>());
    }

    /// <summary>
    /// Resets step state; if the panel is already showing, the callback runs at once and canShow is
    /// false so the caller skips the show.
    /// </summary>
    protected virtual void PreShowInit(Action completionCallback, out bool canShow)
    {
        canShow = true;
        allowInput = false;
        currDisplayStep = -1;
        isAnimating = false;

        if (GetLinkedEntity().uIPanelDisplayStatus.isShowing)
        {
            if (completionCallback != null)
            {
                completionCallback();
            }

            canShow = false;
            return;
        }

        // The canvas stays off while the panel is reparented and camera canvases are updated, and
        // is turned back on before the intro anims are reset.
        ToggleCanvas(false);

        //  Only consume inputs belonging to UI when we are not advancing in actual gameplay loop
        if (advanceByInput)
        {
            Contexts.sharedInstance.gUI.uICommandOwnerEntity.AddUICommandListener(this);
            if (!CanAdvanceBySystemInput())
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            }
        }

        //  Additionally set system input state so that we are able to skip dialogue during gameplay
        if (CanAdvanceBySystemInput())
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.System);
        }

        UIPanelHelper.ReparentToCanvas(gameObject).enabled = true;
        CameraHelper.UpdateCameraPresetUICanvases();

        if (completionCallback != null)
        {
            // AddOnce means this callback fires on the next dispatch and is then dropped, so it
            // runs once per show.
            callbackRelay.AddOnce(completionCallback);
        }

        ToggleCanvas(true);

        // Each intro animation is reset to its start before ShowIntro plays it.
        introAnims.ForEach((item) => { item.Reset(gameObject); });

        if (this.buttonPrompt != null)
        {
            int interactorID = GetInteractorID();
            this.buttonPrompt.text = RichTextSpriteHelper.ReplaceRichTextSpriteTags(this.buttonPromptInputRichTextTagCache, interactorID);
        }
    }

    protected virtual int GetInteractorID()
    {
        return 0;
    }

    protected virtual void OnAllowInputCompleted()
    {
    }

    /// <summary>
    /// For timer-driven panels, calls AdvanceStep in a loop with GetStepDuration waits between
    /// steps; with displayDuration 2 and the default IsCompleted, step 0 shows, 2 s pass, then step
    /// 1 completes the panel. Input-driven panels show only the first step here.
    /// </summary>
    private IEnumerator ShowRoutine()
    {
        //  small buffer before we allow input
        yield return new WaitForSecondsRealtime(allowInputDelay);

        allowInput = true;
        // One frame passes after input is enabled before OnAllowInputCompleted runs.
        yield return null;
        OnAllowInputCompleted();

        // it's the other way around, the run continuously until completion
        if (!advanceByInput)
        {
            while (!IsCompleted())
            {
                AdvanceStep();

                // No wait follows the final step, so the loop exits as soon as completion is
                // reached.
                if (!IsCompleted())
                {
                    if (GetStepDuration() >= 0)
                    {
                        yield return new WaitForSecondsRealtime(GetStepDuration());
                    }
                    else
                    {
                        yield break;
                    }
                }
            }
        }
        else
        {
            AdvanceStep();
        }
    }

    /// <summary>
    /// Does nothing when the object has no Canvas.
    /// </summary>
    protected void ToggleCanvas(bool active)
    {
        var canvas = gameObject.GetComponent<Canvas>();
        if (canvas)
        {
            canvas.enabled = active;
        }
    }

    protected virtual void ShowNextStep()
    {
        ShowNextStepCompleted();
    }

    /// <summary>
    /// During cutscene fast-forward this calls AdvanceStep again, and with the default ShowNextStep
    /// that chains through every remaining step at once.
    /// </summary>
    protected void ShowNextStepCompleted()
    {
        // Fast forward cutscenes if in completionCutscene phase
        if (Contexts.sharedInstance.game.isCutSceneFastForward)
        {
            if (!IsCompleted())
            {
                isAnimating = false;
                AdvanceStep();
            }
        }
    }

    /// <summary>
    /// By default a panel has a single step and is complete once the index reaches 1.
    /// </summary>
    protected virtual  bool IsCompleted()
    {
        return currDisplayStep >= 1;
    }

    /// <summary>
    /// False only when a show input state is registered for this panel and differs from the current
    /// one; with no registration the panel may show.
    /// </summary>
    protected bool CanShowInputStateValidate()
    {
        var entity = Contexts.sharedInstance.gUI.GetEntityWithUIPanelShowInputState(this);
        if (entity != null)
        {
            var inputState = Contexts.sharedInstance.input.GetCurrentInputState();
            if (entity.uIPanelShowInputState.state != inputState)
            {
                return false;
            }
        }

        return true;
    }


    /// <summary>
    /// The panel is marked showing before animations start, so a second Show during the intro is
    /// refused by PreShowInit.
    /// </summary>
    public virtual void ShowIntro()
    {
        isAnimating = true;

        if (requireUnderlay)
            Contexts.sharedInstance.gUI.uIPanelUnderlayMask.mask.Show();

        GetLinkedEntity().ReplaceUIPanelDisplayStatus(true);

        if (animator == null)
        {
            // Only the longest intro anim carries the callback, so OnPreShowCompleted runs once;
            // on ties the stable sort picks the earliest in the list.
            var longestDurationAnimInOrder = this.introAnims.OrderByDescending(item => item.animDuration).FirstOrDefault();
            //  Loop it
            foreach (var anim in this.introAnims)
            {
                if (anim == longestDurationAnimInOrder)
                {
                    //  After 1st animation plays through, start the content display routine so that it can start playing on top of the animations
                    anim.PlayIntro(gameObject, () => { OnPreShowCompleted(); });
                }
                else
                {
                    anim.PlayIntro(gameObject);
                }
            }
            if (this.introAnims.Count == 0) //  whether we have anims or not, we always kick start the display logic

            {
                OnPreShowCompleted();
            }
        }
        else
        {
            animator.SetTrigger("Intro");
        }
    }

    //  callbacks from animator for indication of the panel entering display state
    private void MainDisplayRoutine()
    {
        isAnimating = false;

        OnPreShowCompletedEvt?.Dispatch();

        // Stopping coroutines first keeps a repeated call from running two ShowRoutines at once.
        StopAllCoroutines();
        StartCoroutine(ShowRoutine());
    }

    /// <summary>
    /// With no outro anims, cleanup and callbacks run immediately; otherwise they wait for the
    /// longest anim or, with an Animator, for UIPanelOutroComplete.
    /// </summary>
    protected virtual void HideOutro(Action onOutroComplete = null)
    {
        isAnimating = true;
        allowInput = false;

        if (requireUnderlay)
            Contexts.sharedInstance.gUI.uIPanelUnderlayMask.mask.Hide();

        if (this.outroAnims.Count == 0)
        {
            Cleanup();
            onOutroComplete?.Invoke();
            this.onHideOutroCompletedEvt?.Dispatch();
        }
        else
        {
            if (animator == null)
            {
                var longestDurationAnimInOrder = this.outroAnims.OrderByDescending(item => item.animDuration).FirstOrDefault();
                foreach (var anim in this.outroAnims)
                {
                    if (anim == longestDurationAnimInOrder)
                    {
                        anim.PlayOutro(gameObject, () => { Cleanup(); onOutroComplete?.Invoke(); this.onHideOutroCompletedEvt?.Dispatch(); });
                    }
                    else
                    {
                        anim.PlayOutro(gameObject);
                    }
                }
            }
            else
            {
                pendingOutroComplete = onOutroComplete;
                animator.SetTrigger("Outro");
            }
        }
    }

    /// <summary>
    /// The stored callback is taken and cleared before it is invoked, so an outro started inside
    /// the callback keeps its own pending callback.
    /// </summary>
    private void UIPanelOutroComplete()
    {
        Cleanup();
        var outroComplete = pendingOutroComplete;
        pendingOutroComplete = null;
        outroComplete?.Invoke();
        this.onHideOutroCompletedEvt?.Dispatch();
    }

    /// <summary>
    /// Returns early when the panel is not showing, so a repeated Cleanup does nothing and the
    /// completion relay fires once per show.
    /// </summary>
    protected virtual void Cleanup()
    {
        var entity = GetLinkedEntity();
        if (entity == null || !entity.hasUIPanelDisplayStatus || !entity.uIPanelDisplayStatus.isShowing)
        {
            return;
        }

        isAnimating = false;

        if (entity != null)
        {
            entity.ReplaceUIPanelDisplayStatus(false);
        }

        // UI is popped only while it is still the current state, so a different state on top is
        // left in place.
        if (advanceByInput)
        {
            if (!CanAdvanceBySystemInput())
            {
                UnregisterUICommandListener();
                if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.UI)
                {
                    Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
                }
            }
        }

        if (CanAdvanceBySystemInput())
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.System);
        }

        // Show's completion callbacks run here, after the input states have been restored.
        callbackRelay?.Dispatch();
        StopAllCoroutines();
        this.GetComponent<CanvasGroup>().DOKill();
        // The step resets to -1 so the next show starts from the first step.
        currDisplayStep = -1;
        ToggleCanvas(false);
    }

    //  To override. Allows custom behavior to advance by given input.
    protected virtual bool AdditionalAdvanceByInputCommandValidate(int inputTypeID)
    {
        return false;
    }

    /// <summary>
    /// Ignored during full pause, while hidden, or before allowInput is set; repeating inputs and
    /// inputs after completion do not advance.
    /// </summary>
    public virtual void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
    {
        if (Contexts.sharedInstance.gameState.pause.flags == PauseFlags.Full)
            return ;
        
        if (!GetLinkedEntity().uIPanelDisplayStatus.isShowing)
            return;

        if (!advanceByInput || !allowInput)
            return;

        // 14 is UI select and 15 UI backtrack in the game's input action table (see
        // CustomUINavigationTracker).
        if (inputTypeID == 14 || inputTypeID == 15 || AdditionalAdvanceByInputCommandValidate(inputTypeID))
        {
            //  notify whoever else that we advanced through the dialogue
            if (!IsCompleted() && !repeating)
            {
                // The confirm sound plays only when an advance actually happens.
                Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.dialogueNextButtonPress, Vector3.zero, float.PositiveInfinity);
                AdvanceByInput(inputTypeID);
            }
        }
    }

    protected virtual void AdvanceByInput(int inputTypeID)
    {
        AdvanceStep();
    }

    /// <summary>
    /// On completion with showForever set the panel stays up until CompletePresentation or
    /// ForceCompletePresentation is called.
    /// </summary>
    public virtual void AdvanceStep()
    {
        currDisplayStep++;

        if (IsCompleted())
        {
            //  Show forever, unless there is any force completion
            if (!showForever)
            {
                CompletePresentation();
            }
        }
        else
        {
            ShowNextStep();
        }
    }

    //  usually reserved for self completing situation
    public void CompletePresentation(bool broadcastCompletion = true, Action onOutroComplete = null)
    {
        // Calls during intro or outro are dropped; with broadcastCompletion false the Show
        // callback is removed before Cleanup can dispatch it.
        if (isAnimating) return;

        if (!broadcastCompletion)
        {
            callbackRelay.RemoveAll();
        }

        StopAllCoroutines();
        HideOutro(onOutroComplete);
    }

    /// <summary>
    /// Same as CompletePresentation except that isAnimating is not checked, so it can cut an intro
    /// or outro short.
    /// </summary>
    public void ForceCompletePresentation(bool broadcastCompletion = true, Action onOutroComplete = null)
    {
        if (!broadcastCompletion)
        {
            callbackRelay.RemoveAll();
        }

        StopAllCoroutines();
        HideOutro(onOutroComplete);
    }

    /// <summary>
    /// Returns false, rather than throwing, when no entity is linked or it lacks the status
    /// component.
    /// </summary>
    public bool GetUIPanelDisplayStatus()
    {
        var entity = GetLinkedEntity();
        return entity != null && entity.hasUIPanelDisplayStatus && entity.uIPanelDisplayStatus.isShowing;
    }
}
