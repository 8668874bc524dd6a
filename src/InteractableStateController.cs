/*
 * Steps an object through a list of states, each naming an animation clip and whether it blocks
 * movement, and advances by one on every interaction event it receives as a listener. The index
 * wraps modulo the list length. Each real change toggles the optional collider and
 * NavMeshObstacle, plays the clip, and dispatches onStateUpdated. When selfResetDuration is
 * positive, leaving the start state starts a timer coroutine that keeps advancing until the index
 * wraps back to the start. isBusy stays true meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Sigtrap.Relays;

[System.Serializable]
public class InteractableState
{
    public AnimationClip animClip;
    public bool isObstacle;
}

public class InteractableStateController : MonoBehaviour, IInteractableListener
{
    public Relay<InteractableState> onStateUpdated = new Relay<InteractableState>();
    public int startStateIndex;
    /// <summary>
    /// -1 means no state yet, so for a non-negative startStateIndex the first SetCurrentState in
    /// Awake registers a change and applies the start state's settings.
    /// </summary>
    int currStateIndex=-1;
    public List<InteractableState> statesTable = new List<InteractableState>();
    [Tooltip("if not 0, once it is not the start state, it will automatically advance through the states and return back to initial state")]
    public float selfResetDuration;
    public bool isBusy { get; private set; }

    private void Awake()
    {
        isBusy = false;
        SetCurrentState(startStateIndex);
    }

    private void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        SetCurrentState(startStateIndex);
    }

    public InteractableState GetCurrState()
    {
        return GetState(currStateIndex);
    }

    InteractableState GetState(int  targetIndex)
    {
        if(targetIndex >= 0 && targetIndex < statesTable.Count)
        {
            return statesTable[targetIndex];
        }
        return null;
    }

    public void AdvanceState()
    {
        SetCurrentState(currStateIndex + 1);
        if (selfResetDuration > 0 && currStateIndex != startStateIndex)
        {
            // Restarting the timer also stops a WaitForAnimOver that the state change just
            // started, so clips of mid-cycle states do not clear isBusy. Only the start state's
            // clip, reached without this branch, can clear it.
            StopAllCoroutines();
            StartCoroutine(SelfResetRoutine());
        }
    }

    void SetCurrentState(int targetIndex)
    {
        if (statesTable.Count == 0)
            return;

        var prevIndex = currStateIndex;

        // Wraps the index. With 3 states, advancing from index 2 gives 3 % 3 = 0, back to the
        // first state.
        currStateIndex = targetIndex % statesTable.Count;

        if (prevIndex != currStateIndex)
        {
            HandleOnStateChange();
            var prevState = GetState(prevIndex);
            // The relay receives the state being left, not the new one. On the first change this
            // is null because the old index was -1.
            onStateUpdated?.Dispatch(prevState);
        }

    }

    [Header("[ Optional Visuals and Colliders ]")]
    public Collider colliderRef;
    public NavMeshObstacle navMeshObstacle;
    public Animation animationRef;
    private void HandleOnStateChange()
    {
        var currState = GetCurrState();
        if(currState != null)
        {
            if (colliderRef != null)
                colliderRef.enabled = currState.isObstacle;
            if (navMeshObstacle != null)
                navMeshObstacle.enabled = currState.isObstacle;

            if (animationRef!= null && currState.animClip!= null)
            {
                // Outside play mode the clip is not played, but the collider and obstacle toggles
                // still apply.
                if (Application.isPlaying)
                {
                    animationRef.Play(currState.animClip.name);
                    StartCoroutine(WaitForAnimOver(currState.animClip));
                }
            }
        }
        
    }

    IEnumerator WaitForAnimOver(AnimationClip animClip)
    {
        var time = animClip.length;
        yield return new WaitForSeconds(time);
        isBusy = false;
    }

    IEnumerator SelfResetRoutine()
    {
        isBusy = true;
        var time = 0.0f;
        float destinationTime = selfResetDuration;
        while (time< destinationTime)
        {
            time += Time.deltaTime;
            yield return null;
        }
        // When the new index is still not the start, AdvanceState starts the next timer round.
        AdvanceState();
        var state = GetCurrState();
        // With no clip to wait for, the busy period ends once the start state is reached.
        if (currStateIndex == startStateIndex && (animationRef == null || state == null || state.animClip == null))
            isBusy = false;
    }

    #region Interaction event implementation
    public void OnSourceTriggerEnter(InteractableBehaviour source, Collider other)
    {
        AdvanceState();
    }
    public void OnSourceTriggerExit(InteractableBehaviour source, Collider other)
    {
        AdvanceState();
    }
    public void OnSourceInteractTriggered(InteractableBehaviour source)
    {
        AdvanceState();
    }
    #endregion
}
