// ICommandExecutor: what Executors hands out to run a registered command.
namespace mimevel.core
{
	public interface ICommandExecutor
	{
		void execute(object args);
	}
}
