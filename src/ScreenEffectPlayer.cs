/*
 * Runs a list of effect steps as one timed DOTween sequence. Each step starts all its effects at
 * once, waits as long as its longest effect, then calls PlayComplete on them before the next step
 * begins. A second sequence fires caller callbacks at fractions of the total length, and
 * KillSequence stops both. When the main sequence ends, every effect's tweens are killed, steps
 * are optionally reset, the caller's callback runs and the active player entity is marked
 * destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class ScreenEffectPlayer : ScriptableObject
{
    [Serializable]
    public class EffectStep
    {
        /// <summary>
        /// Effects in one step play in parallel.
        /// </summary>
        public List<ScreenEffectBase> effectsTable = new List<ScreenEffectBase>();

        public void PlayStep()
        {
            foreach (var effect in effectsTable)
            {
                // The reset happens only if the effect invokes this callback; the step's timing
                // never depends on it.
                effect.Play(() =>
                {
                    if (effect.AutoReset)
                    {
                        effect.ResetEffect();
                    }
                });
            }
        }

        public void ResetStep()
        {
            foreach (var effect in effectsTable)
            {
                effect.ResetEffect();
            }
        }

        public void CompleteStep()
        {
            foreach (var effect in effectsTable)
            {
                effect.PlayComplete();
            }
        }

        public float GetStepDuration()
        {
            float ret = 0;
            if (effectsTable.Count > 0)
            {
                // The longest effect sets the step length: durations 1.5 and 3 give 3, and an
                // empty step gives 0.
                ret = effectsTable.Max(item => item.GetDuration());
            }

            return ret;
        }

        /// <summary>
        /// Returns true for every effect shown, since EffectCompleted always returns true.
        /// </summary>
        public bool WaitForStepEffectsComplete()
        {
            foreach (var effect in effectsTable)
            {
                if (!effect.EffectCompleted())
                {
                    return false;
                }
            }

            return true;
        }
    }

    public List<EffectStep> PlaySequence = new List<EffectStep>();

    [Tooltip("All effects reset after sequence is done")]
    public bool AutoReset;

    public ScreenEffectBase prestartEffect;

    public void KillSequence()
    {
        DOTween.Kill(this);
        // The main sequence is killed with completion, so its OnComplete runs; the effects then
        // get PlayComplete again below.
        DOTween.Kill(GetInstanceID(),true);

        foreach (var step in PlaySequence)
        {
            foreach (var effect in step.effectsTable)
            {
                effect.PlayComplete();
            }
        }

        if (Contexts.sharedInstance.game.hasActiveScreenEffectPlayer)
        {
            Contexts.sharedInstance.game.activeScreenEffectPlayerEntity.isDestroyed = true;
        }
    }

    /// <summary>
    /// With a preStartEffect, the sequence starts only if that effect invokes its callback.
    /// </summary>
    public void StartSequence(List<Tuple<Action, float>> paramCompletionCallbacks, Action completionCallback, ScreenEffectBase preStartEffect)
    {
        if (preStartEffect != null)
        {
            preStartEffect.Play(() =>
            {
                StartSequenceHelper(paramCompletionCallbacks, completionCallback);
            });
        }
        else
        {
            StartSequenceHelper(paramCompletionCallbacks, completionCallback);
        }
    }
    
    private void StartSequenceHelper(List<Tuple<Action, float>> paramCompletionCallbacks, Action completionCallback)
    {
        //播放效果序列
        float duration = 0;
        {
            Sequence s = DOTween.Sequence();
            s.SetId(GetInstanceID());

            foreach (EffectStep step in PlaySequence)
            {
                s.AppendCallback(() =>
                {
                    step.PlayStep();
                });
            
                float t = step.GetStepDuration();
                s.AppendInterval(t);
                // Durations are read while the sequence is built, not when each step starts, so
                // the total is fixed before any effect plays.
                duration += t;
                
                s.AppendCallback(() =>
                {
                    step.CompleteStep();
                });
            }

            s.OnComplete(() =>
            {
                foreach (var step in PlaySequence)
                {
                    foreach (var effect in step.effectsTable)
                    {
                        effect.KillAllTweens();
                    }
                }
                
                if (AutoReset)
                {
                    PlaySequence.ForEach(item =>
                    {
                        item.ResetStep();
                    });

                }
                
                completionCallback?.Invoke();
                
                if (Contexts.sharedInstance.game.hasActiveScreenEffectPlayer)
                {
                    Contexts.sharedInstance.game.activeScreenEffectPlayerEntity.isDestroyed = true;
                }
            });
        }

        //在特定时间点执行某回调
        {
            // This sequence has its own ID, so KillSequence stops these callbacks without firing them.
            Sequence s = DOTween.Sequence();
            s.SetId(this);
            float add = 0;
            float prev = 0;

            if (paramCompletionCallbacks != null)
            {
                // Sorted in place by fraction, so the order of the caller's list changes.
                paramCompletionCallbacks.Sort((x, y) => x.Item2.CompareTo(y.Item2)); 
                foreach (var info in paramCompletionCallbacks)
                {
                    // Example: steps of 2 and 3 seconds give a duration of 5, and fractions 0.4
                    // and 1.0 give intervals of 2 and 3. Values outside 0 to 1 are clamped, and
                    // equal fractions give a zero interval, so both callbacks run together.
                    add = Mathf.Clamp(info.Item2, 0, 1) * duration;
                    s.AppendInterval(add - prev);
                    prev = add;
                    s.AppendCallback(() =>
                    {
                        info.Item1();
                    });
                }           
            }
        }
    }
}
