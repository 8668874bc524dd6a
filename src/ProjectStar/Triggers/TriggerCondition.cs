/*
 * Abstract trigger test whose Execute returns whether the condition holds.
 */
namespace ProjectStar.Triggers
{
    public abstract class TriggerCondition : TriggerBase
    {
        public abstract bool Execute();
    }
}
