/*
 * Behavior tree condition that succeeds only while the shared input context reports the World
 * input state, and fails for any other state.
 */
using BehaviorDesigner.Runtime.Tasks;
using Entitas;
using Entitas.Unity;

namespace ProjectStar
{
	[TaskCategory("Project Star/Entity")]
	public class CheckIfWorldInput : Action
	{
		public override TaskStatus OnUpdate()
		{

			if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.World)
			{
				return TaskStatus.Failure;
			}
			return TaskStatus.Success;
		}
	}

}
