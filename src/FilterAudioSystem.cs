/*
 * Applies mixer snapshot filters through a stack held in the unique AudioFilterStack component.
 * Collected FilterAudio commands are applied in order, and each command entity is flagged
 * destroyed. Push adds a filter, Pop drops the top if there is one, Set replaces the top or pushes
 * onto an empty stack and ignores null, and Reset empties the stack. After the batch, only the
 * stack's top reaches the mixer. An empty stack or a null top transitions to the default snapshot
 * over half a second.
 */
using System;
using System.Collections.Generic;
using Entitas;
using ProjectStar;

public class FilterAudioSystem : ReactiveSystem<AudioEntity>
{
    private AudioContext audioContext;
    
    public FilterAudioSystem(Contexts contexts) : base(contexts.audio)
    {
        audioContext = contexts.audio;
    }

    protected override void Execute(List<AudioEntity> entities)
    {
        var stack = audioContext.audioFilterStack.value;
        // With no stack object, nothing in the batch is applied and the mixer is left as it is.
        if (stack == null) return;
        
        foreach (var e in entities)
        {
            var comp = e.filterAudio;
            switch (comp.command)
            {
                case AudioCommand.Push:
                {
                    // Push accepts null; a null top later maps to the default snapshot.
                    stack.Push(comp.filter);
                    break;
                }
                case AudioCommand.Pop:
                {
                    if (stack.Count > 0) stack.Pop();
                    break;
                }
                case AudioCommand.Set:
                {
                    if (comp.filter == null) break;
                    
                    // Example: Set C on [A, B] gives [A, C]; Set C on an empty stack gives [C].
                    if(stack.Count <= 0) stack.Push(comp.filter);
                    else
                    {
                        stack.Pop();
                        stack.Push(comp.filter);
                    }
                    break;
                }
                case AudioCommand.Reset:
                {
                    stack.Clear();
                    break;
                }
            }
            e.isDestroyed = true;
        }
       
        // The mixer is updated once per batch, so Push A followed by Pop in the same batch never
        // transitions to A.
        ProcessAudioFilterStack(stack);
    }

    protected override bool Filter(AudioEntity entity)
    {
        return entity.hasFilterAudio;
    }

    protected override ICollector<AudioEntity> GetTrigger(IContext<AudioEntity> context)
    {
        return context.CreateCollector(AudioMatcher.AllOf(AudioMatcher.FilterAudio));
    }
    
    private void ProcessAudioFilterStack(AudioFilterStack stack)
    {
        var mixerComp = audioContext.audioMixer;
        
        if (stack.Count <= 0)
        {
            mixerComp.defaultFilter.TransitionTo(.5f);
            return;
        }

        var peek = stack.Peek();
        if (peek == null)
        {
            mixerComp.defaultFilter.TransitionTo(.5f);
            return;
        }
            
        // Blends the top filter's snapshots by their matching weights over its blendDuration; the
        // two lists pair up by index.
        mixerComp.audioMixer.TransitionToSnapshots(
            peek.snapshots.ToArray(),
            peek.weights.ToArray(),
            peek.blendDuration
        );
    }
}
