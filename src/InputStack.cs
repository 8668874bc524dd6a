	/// <summary>
	/// Stack of InputState whose Clear pops entries until Count reaches zero.
	/// </summary>
	public class InputStack : CustomStack<InputState>
	{
		public void Clear()
		{
			while(Count > 0)
			{
				Pop();
			}
		}
	}
