/// <summary>
/// Attack swing numbers sent by animation events: basic swings count from 1, the dash attack lies past them.
/// </summary>
public enum SwingCode
{
    SWING_1 = 1,
    SWING_2,
    SWING_3,
    SWING_4,
    SWING_5,
    SWING_6,
    SWING_7,
    SWING_8,
    SWING_9,
    DASH_ATTACK = 31,
}
