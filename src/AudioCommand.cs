/// <summary>
/// Enum to manage commands for AudioEntity
/// </summary>
public enum AudioCommand
{
    Push,
    Pop,
    Set,
    Reset,
}
