/// <summary>
/// Three blocking modes: None as the zero default, then blocking everything or only the player.
/// </summary>
public enum BlockType
{
    None,
    BlockEverything,
    BlockPlayerOnly,
}
