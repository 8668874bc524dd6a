/*
 * Spawns floating damage and heal numbers from pooled text objects for every combat log entity
 * that has a target. Initialize creates the pool and loads the animation database, and Execute
 * must not run before it. Execute picks the wording, scale, colour and animation based on whether
 * the target is player-controlled. Each text returns itself to the pool through the shared
 * completion callback, which SpawnNonCombatText also uses.
 */
using Entitas;
using Gardaro;
using ProjectStar;
using TMPro;
using UnityEngine;

public class SpawnCombatText : IExecuteSystem, IInitializeSystem
{
    CombatTextDatabase combatTextDatabase;
    CombatContext combatContext;
    
    IGroup<CombatEntity> combatLogEntities;

    public SpawnCombatText(Contexts contexts)
    {
        combatContext = contexts.combat;
        combatLogEntities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.CombatLog, CombatMatcher.Target));
    }
    private System.Action<CombatTextBehaviour> _onCombatTextAnimationComplete;
    /// <summary>
    /// The ??= operator creates the delegate once and then returns the same instance, so each Play
    /// call reuses it instead of converting the method group again.
    /// </summary>
    private System.Action<CombatTextBehaviour> onCombatTextAnimationComplete => _onCombatTextAnimationComplete ??= CombatTextAnimationComplete;
    
    public void Initialize()
    {
        // This pool key is also used by SpawnNonCombatText, so that system relies on this
        // initialization having run.
        SingletonMonoBehaviour<GameObjectManager>.Instance.CreatePool("BaseCombatText", 16);
        combatTextDatabase = AddressableSingletonScriptableObject<CombatTextDatabase>.Instance;
    }

    public void Execute()
    {

        // When this development flag is set, no text is spawned at all and combat log entities are
        // left untouched.
        if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.hideDamageText)
            return;
        
        foreach (var e in combatLogEntities)
        {
            // no damage number for invincible enemy
            if (e.target.value.isUndamageableUnit)
                continue;

            var log = e.combatLog.value;
            // Events with a value of zero produce no text.
            if (log.combatEventInfo.eventVal == 0) 
                continue;
            
            var instance = SingletonMonoBehaviour<GameObjectManager>.Instance.Spawn("BaseCombatText", true, false);
            instance.SetActive(true);
            
            var textBehaviour = instance.GetComponent<CombatTextBehaviour>();
            
            if (textBehaviour != null)
            {
                var scale = 1f;
                var info = log.combatEventInfo.attackInfo;
                var flags = log.combatEventInfo.attackInfo.eventFlags;
                
                textBehaviour.transform.position = e.target.value.transform.value.position;
                CombatTextAnimation animation = null;

                // The TextMeshPro reference is looked up once and stored on the behaviour, so
                // pooled instances that are reused skip the search.
                if (textBehaviour.textMesh == null)
                    textBehaviour.textMesh = textBehaviour.GetComponentInChildren<TextMeshPro>();
                
                
                if (e.target.value.isPlayerControlled)
                {
                    if (info.eventType == CombatEventType.ATTACK)
                    {
                        // Attacks on a player show a negative number (eventVal 12 shows "-12").
                        // Any other event type shows a plus sign ("+12").
                        var damage = -log.combatEventInfo.eventVal;
                        textBehaviour.textMesh.text = damage.ToString();
                    }
                    else
                        textBehaviour.textMesh.text = $"+{log.combatEventInfo.eventVal}";
                    
                    // The database fills in scale through the out parameter, which overwrites the
                    // default of 1.
                    animation = combatTextDatabase.GetPlayerCombatTextAnimation(flags, out scale);
                    textBehaviour.Play(animation, onCombatTextAnimationComplete, scale);
                }
                else
                {
                    textBehaviour.textMesh.text = log.combatEventInfo.eventVal.ToString();

                    // Enemy critical hits get an exclamation mark, for example "35!".
                    if (flags.HasFlag(CombatEventFlags.CRITICAL_HIT) )
                        textBehaviour.textMesh.text += "!";
                    
                    animation = combatTextDatabase.GetEnemyCombatTextAnimation(log.combatEventInfo.attackInfo.eventElementalType, flags, out scale, out var textColor);
                    textBehaviour.Play(animation, onCombatTextAnimationComplete, scale, textColor);
                }
            }
        }
    }

    public static void CombatTextAnimationComplete(CombatTextBehaviour instance)
    {
        // The pooled object is handed back to GameObjectManager when its animation ends, so it can
        // be spawned again.
        SingletonMonoBehaviour<GameObjectManager>.Instance.DespawnNonEntity(instance.gameObject);
    }
}
