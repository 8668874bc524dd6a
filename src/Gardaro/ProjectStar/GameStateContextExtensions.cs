/*
 * Queues pause and unpause requests as new command entities on the game-state context and tests
 * the active pause flags.
 */
namespace Gardaro.ProjectStar
{
    public static class GameStateContextExtensions
    {
        public static void CreatePauseCommand(this GameStateContext context, PauseFlags flags = PauseFlags.Full)
        {
            context.CreateEntity().AddPauseCommand(PauseCommand.Pause, flags);
        }

        public static void CreateUnpauseCommand(this GameStateContext context)
        {
            context.CreateEntity().AddPauseCommand(PauseCommand.Unpause, PauseFlags.None);
        }

        public static bool HasPauseFlag(this GameStateContext context, PauseFlags flags)
        {
            // True only if all bits in flags are set, so passing None always gives true.
            return (context.pause.flags & flags) == flags;
        }
    }
}
