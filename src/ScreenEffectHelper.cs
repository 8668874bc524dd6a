/*
 * Static helpers for queuing screen effects and steering the Cinemachine camera. AddEffect creates
 * a game entity carrying the effect and its callback. EditTargetGroup and RevertTargetGroup work
 * as a pair: the first mutes the camera's current targets and adds new ones at weight 0.5, and the
 * second uses that weight to tell added targets from original ones.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Cinemachine;

public static class ScreenEffectHelper
{
    /// <summary>
    /// Weight that marks members added by EditTargetGroup; RevertTargetGroup compares against it
    /// exactly.
    /// </summary>
    const float addedTargetsWeightID = 0.5f;

    public static void AddEffect(ScreenEffectBase effect, Action callback = null)
    {
        GameEntity entity = Contexts.sharedInstance.game.CreateEntity();
        entity.AddScreenEffect(effect, callback);
    }

    public static void AddEffect(string effectName, Action callback = null)
    {
        GameEntity entity = Contexts.sharedInstance.game.CreateEntity();
        // Looks the name up in ScreenEffectDatabase; the entity is created before the lookup.
        ScreenEffectBase effect = AddressableSingletonScriptableObject<ScreenEffectDatabase>.Instance.GetEntry(effectName);
        entity.AddScreenEffect(effect, callback);
    }
    
    public static void RevertTargetGroup()
    {
        CinemachineTargetGroup targetGroup = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
        targetGroup.enabled = true;
        // Walks backwards because RemoveMember shrinks the array; re-added members land at the
        // end, beyond the index still being walked.
        for (int i = targetGroup.m_Targets.Length - 1; i >= 0; i--)
        {
            var target = targetGroup.m_Targets[i];
            if (target.weight == addedTargetsWeightID)
            {
                targetGroup.RemoveMember(target.target);
            }
            else
            {
                Transform garbage = target.target;
                targetGroup.RemoveMember(target.target);
                // Original members return at weight 1 and radius 0, whatever weight they had
                // before being zeroed. Example: [A 0, B 0.5] removes B, then removes A and adds it
                // again with weight 1.
                targetGroup.AddMember(garbage, 1, 0);
            }
        }
    }
    
    public static void EditTargetGroup(GameObject[] newTargets)
    {
        CinemachineTargetGroup targetGroup = Contexts.sharedInstance.view.cameraRoot.value.targetGroup;
        // 把targetGroup里面的weights设为0
        for (int i = 0; i < targetGroup.m_Targets.Length; i++)
        {
            targetGroup.m_Targets[i].weight = 0;
        }

        // 添加不在targetGroup里面的targets
        foreach (GameObject target in newTargets)
        {
            int ind = targetGroup.FindMember(target.transform);

            bool shouldAppend = ind == -1;
            if (ind != -1)
            {
                // A member that is present with weight 0 counts as absent and is added again at
                // 0.5.
                shouldAppend = targetGroup.m_Targets[ind].weight == 0;
            }
            
            if (shouldAppend)
            {
                targetGroup.AddMember(target.transform, addedTargetsWeightID, 0);
            }
        }
    }
    public static Vector3 GetCenter(GameObject[] targets)
    {
        // get center of the gameobjects
        Vector3 ret = new Vector3(0,0,0);

        foreach (GameObject target in targets)
        {
            ret += target.transform.position;
        }

        // Mean position: (0,0,0) and (2,0,4) give (1,0,2). An empty array divides by zero and
        // yields NaN components.
        ret /= targets.Length;
        return ret;
    }
    public static Tween TweenLookAtPt(Vector3 newLookAtPt, float playDuration, Vector3 finalFollowOffset)
    {
        // Moves the virtual camera's transform itself, not a look-at target, to the point plus the
        // offset.
        return Contexts.sharedInstance.view.cameraRoot.value.virtualCam.transform.DOMove(newLookAtPt + finalFollowOffset, playDuration).SetEase(Ease.Linear); 
    }
    public static Sequence TimerCallback(Action callback, float duration)
    {
        // Returned so the caller can kill it; no id is set, so DOTween.Kill by id does not reach
        // it.
        Sequence mySequence = DOTween.Sequence();
        mySequence.AppendInterval(duration);
        mySequence.AppendCallback(() =>
        {
            callback?.Invoke();
        });
        return mySequence;
    }
}
