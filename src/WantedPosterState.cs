/// <summary>
/// Progress of a tavern wanted poster.
/// </summary>
public enum WantedPosterState
{
    INCOMPLETE,
    COMPLETE_UNCLAIMED,
    COMPLETE_CLAIMED,
}
