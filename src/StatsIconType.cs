/// <summary>
/// Icon shown beside a stat in the UI.
/// </summary>
public enum StatsIconType
{
    Health,
    HealthClamp,
    Strength,
    Magic,
    Defence,
    Heal,
    ShieldBuff,
    DmgBuff,
    PhysicalDMG,
    FireDMG,
    IceDMG,
    ThunderDMG,
    ArcaneDMG,
}
