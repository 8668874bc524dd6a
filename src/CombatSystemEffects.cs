/*
 * Sorts effect configurations by the hook interfaces they implement and runs each hook list on
 * request. RegisterEffect always adds an effect to allEffects and then to every list whose
 * interface it implements, so one effect can appear in several lists. Each Process method calls
 * the effects in its list in registration order and passes its arguments through unchanged.
 */
using System.Collections.Generic;

public class CombatSystemEffects
{
    public List<IOnCastEffect> onCastEffects = new List<IOnCastEffect>();
    public List<IPreprocessingEffect> preprocessingEffects = new List<IPreprocessingEffect>();
    public List<IPreAttackEffect> preAttackEffects = new List<IPreAttackEffect>();
    public List<IPostAttackEffect> postAttackEffects = new List<IPostAttackEffect>();
    public List<IPreCombatEffect> preCombatEffects = new List<IPreCombatEffect>();
    public List<ICombatEffect> postCombatEffects = new List<ICombatEffect>();
    public List<EffectConfigBase> allEffects = new List<EffectConfigBase>();
    /// <summary>
    /// Counts registrations, so an effect registered twice is counted twice.
    /// </summary>
    public int Count => allEffects.Count;

    public void RegisterEffects(IList<EffectConfigBase> effectsList)
    {
        // A null list is ignored. Null entries inside the list are still added to allEffects but
        // match no interface.
        if (effectsList is null) return;
        foreach (var effectConfig in effectsList)
        {
            RegisterEffect(effectConfig);
        }
    }

    public void RegisterEffect(EffectConfigBase effect)
    {
        allEffects.Add(effect);

        if (effect is IOnCastEffect onCastEffect)
        {
            onCastEffects.Add(onCastEffect);
        }

        if (effect is IPreprocessingEffect preprocessingEffect)
        {
            preprocessingEffects.Add(preprocessingEffect);
        }
        
        if (effect is IPreAttackEffect preAttackEffect)
        {
            preAttackEffects.Add(preAttackEffect);
        }

        if (effect is IPostAttackEffect postAttackEffect)
        {
            postAttackEffects.Add(postAttackEffect);
        }
        
        if (effect is IPreCombatEffect preCombatEffect)
        {
            preCombatEffects.Add(preCombatEffect);
        }

        // Effects implementing ICombatEffect go into postCombatEffects, which
        // ProcessPostCombatEffects runs with the CombatLog.
        if (effect is ICombatEffect postCombatEffect)
        {
            postCombatEffects.Add(postCombatEffect);
        }
    }

    public void ProcessPreAttackEffects(CombatContext context, AttackEventInfo attack)
    {
        foreach (var effect in preAttackEffects)
        {
            effect.ProcessPreAttackEffect(context, attack);
        }
    }

    public void ProcessPostAttackEffects(CombatContext context, AttackEventInfo attack)
    {
        foreach (var effect in postAttackEffects)
        {
            effect.ProcessPostAttackEffect(context, attack);
        }
    }

    public void ProcessPreCombatEffects(CombatContext context, GameEntity source, GameEntity target, CombatEvent combatEvent)
    {
        foreach (var effect in preCombatEffects)
        {
            effect.ProcessPreCombatEffect(context, source, target, combatEvent);
        }
    }

    public void ProcessPostCombatEffects(CombatContext context, GameEntity source, GameEntity target, CombatLog combatLog)
    {
        foreach (var effect in postCombatEffects)
        {
            effect.ProcessCombatEffect(context, source, target, combatLog);
        }
    }

    /// <summary>
    /// Preprocessing effects receive every target at once together with the proxy entity, rather
    /// than one source-target pair.
    /// </summary>
    public void ProcessPreprocessingEffects(GameEntity source, GameEntity[] targets, GameEntity proxy, AttackEventInfo attack)
    {
        foreach (var effect in preprocessingEffects)
        {
            effect.ProcessPreprocessingEffect(source, targets, proxy, attack);
        }
    }

    public void ProcessOnCastEffects(AttackEventInfo attackEventInfo)
    {
        foreach (var effect in onCastEffects)
        {
            effect.ProcessOnCastEffect(attackEventInfo);
        }
    }
}
