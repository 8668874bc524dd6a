/// <summary>
/// Holds a private reference to the CombatAgent passed at construction.
/// </summary>
public class CombatProxyAgent
{
    private CombatAgent sourceAgent;
    public CombatProxyAgent(CombatAgent source)
    {
        sourceAgent = source;
    }
}
