/// <summary>
/// Optional contracts that a quest action can implement to take part in fast-forwarding or to react
/// when it is disabled.
/// </summary>
public interface IActionDelayedFastForwardable
{
	bool IsFastForwardComplete();
}

public interface IActionFastForwardable
{
	void OnFastForward( QuestBehaviour quest );
}

public interface IActionOnDisable
{
	void OnDisabled();
}

public interface IActionPreprocessFastForwardable
{
	void OnPreProcessFastForward( QuestBehaviour quest );
}
