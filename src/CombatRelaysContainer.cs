/*
 * Holds one set of Sigtrap relays for each combat agent. CombatEvent.Invoke dispatches the
 * preprocessing, pre-attack, pre-receive and pre-healing relays with the live CombatEvent, so
 * listeners can change it before it takes effect. It dispatches the postprocessing relays with the
 * resulting CombatLog. onDeathEvent carries no payload.
 */
using Sigtrap.Relays;

public class CombatRelaysContainer
{
    
    public Relay<CombatEvent> preprocessingSourceEvents = new Relay<CombatEvent>();
    public Relay<CombatEvent> preprocessingTargetedEvents = new Relay<CombatEvent>();
    public Relay<CombatEvent> preAttackEvents = new Relay<CombatEvent>();
    public Relay<CombatEvent> preAttackReceiveEvents = new Relay<CombatEvent>();
    public Relay<CombatEvent> preHealingEvents = new Relay<CombatEvent>();
    public Relay<CombatLog> postAttackEvents = new Relay<CombatLog>();
    public Relay<CombatLog> postAttackReceiveEvents = new Relay<CombatLog>();
    public Relay<CombatLog> postHealingEvents = new Relay<CombatLog>();
    public Relay<CombatLog> postprocessingSourceEvents = new Relay<CombatLog>();
    public Relay<CombatLog> postprocessingTargetedEvents = new Relay<CombatLog>();
    public Relay onDeathEvent = new Relay();
}
