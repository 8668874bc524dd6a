/// <summary>
/// Where a dialogue speaker is taken from.
/// </summary>
public enum SpeakerPositionType
{
    Player1,
    Player2,
    Spirit,
    Variable,
    Custom,
}
