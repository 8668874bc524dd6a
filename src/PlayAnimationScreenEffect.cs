/*
 * Plays one animation clip on one or all players by building a separate PlayableGraph per player
 * that overrides their Animator, then tears it down at completion. Play records each graph and its
 * mixer in playableInfoTable under the player id. PlayComplete looks the entry up by that id, so
 * both must see the same players for every graph to be destroyed. The effect lasts exactly the
 * clip length.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Cinemachine;
using UnityEngine.Animations;
using UnityEngine.Playables;

public class PlayAnimationScreenEffect : ScreenEffectBase
{
    /// <summary>
    /// Per-player record of a running graph, kept until PlayCompleteHepler destroys it.
    /// </summary>
    public class PlayableInfo
    {
        public PlayableGraph playableGraph;
        public AnimationMixerPlayable mixerPlayable;
        public int ownerID;
        public PlayableInfo(PlayableGraph playableGraphValue, AnimationMixerPlayable mixerPlayableValue, int ID)
        {
            playableGraph = playableGraphValue;
            mixerPlayable = mixerPlayableValue;
            ownerID = ID;
        }
    }
    List<PlayableInfo> playableInfoTable = new List<PlayableInfo>();
    
    public int targetPlayerID;
    public bool targetAllPlayers = true;
    public AnimationClip animClip;

    public override void Play(System.Action completionCallback)
    {
        if (targetAllPlayers)
        {
            foreach (GameEntity playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
            {
                PlayAnimationHelper(playerEntity.playerId.value);
            }
        }
        else
        {
            PlayAnimationHelper(targetPlayerID);
        }
    }
    void PlayAnimationHelper(int targetPlayerID)
    {
        var playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(targetPlayerID);
        if (playerEntity != null)
        {
            var animator = playerEntity.animator.value;
            PlayableGraph playableGraph = PlayableGraph.Create();
            // The player is turned forward and the Animator reset before the graph takes over, so
            // the clip starts from a known pose.
            RespawnPlayersOrientationHelper.ForcePlayerFaceFowardImmediateAndResetAnimatorImmediate(playerEntity);
            
            var output = AnimationPlayableOutput.Create(playableGraph,"anim", animator);
            // Input 0 carries the clip and input 1 the player's own controller; the weights set
            // below pick which one drives the Animator.
            var mixer = AnimationMixerPlayable.Create(playableGraph, 2);
            output.SetSourcePlayable(mixer);

            // 设置两个动画段
            AnimationClipPlayable clipPlayable = AnimationClipPlayable.Create(playableGraph, animClip);
            AnimatorControllerPlayable runtimeControllerPlayable = AnimatorControllerPlayable.Create(playableGraph,animator.runtimeAnimatorController);
            // GameTime makes the graph advance with scaled game time, so it slows or stops with
            // Time.timeScale.
            playableGraph.SetTimeUpdateMode(DirectorUpdateMode.GameTime);
            playableGraph.Connect(clipPlayable, 0, mixer, 0);
            playableGraph.Connect(runtimeControllerPlayable, 0, mixer, 1);
            playableGraph.GetRootPlayable(0);

            // 设置权重为第一段
            mixer.SetInputWeight(0, 1);
            mixer.SetInputWeight(1, 0);

            // 启动动画
            playableGraph.Play();

            // One entry is added per started player; if Play runs twice before PlayComplete, the
            // same id appears twice.
            PlayableInfo ret = new PlayableInfo(playableGraph,mixer,targetPlayerID);
            playableInfoTable.Add(ret);
        }
    }

    public override float GetDuration()
    {
        return animClip.length;
    }

    public override void PlayComplete()
    {
        if (targetAllPlayers)
        {
            foreach (GameEntity playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
            {
                PlayCompleteHepler(playerEntity.playerId.value);
            }
        }
        else
        {
            PlayCompleteHepler(targetPlayerID);
        }
    }
    void PlayCompleteHepler(int targetPlayerID)
    {
        // Find returns the first matching entry. A player with no entry, such as one who joined
        // after Play, is skipped.
        var PlayInfo = playableInfoTable.Find(item => item.ownerID == targetPlayerID);
        if (PlayInfo == null)
        {
            return ;
        }

        // Weights swap to the controller input just before the graph is destroyed.
        PlayInfo.mixerPlayable.SetInputWeight(0,0);
        PlayInfo.mixerPlayable.SetInputWeight(1,1);

        // 终止动画
        PlayInfo.playableGraph.Destroy();
        
        var playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(targetPlayerID);
        if (playerEntity != null)
        {
            // Layer 0 at normalized time 0 restarts the player from the idle state's first frame
            // instead of leaving the clip's last pose.
            playerEntity.animator.value.Play(AnimatorHash.IdleState, 0, 0);
        }

        playableInfoTable.Remove(PlayInfo);
    }
}
