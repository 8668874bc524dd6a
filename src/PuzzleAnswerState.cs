/// <summary>
/// Puzzle answer states backed by int, with Idle as zero and so the default.
/// </summary>
public enum PuzzleAnswerState : int
{
    Idle,
    Activated,
    Reset,
    Deactivated,
    Completed
}
