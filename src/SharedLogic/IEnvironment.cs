/*
 * Host callbacks: info lookup, a settable clock held as a double, service calls, logging, commit
 * and rollback, event tracking and server commands.
 */
namespace SharedLogic
{
	public interface IEnvironment
	{
		object getInfo(string name);
		double getTime();
		void setTime(double time);
		void useService(string service_id, object args);
		void createService(string service_id, object args);
		void log(string message);
		void commit();
		void rollback();
		void trackEvent(string st1, string st2, string st3, string name, int value, object level, object data);
		/// <summary>
		/// Takes name before guild_id, the reverse of the argument order in
		/// IContext.createServerCommand.
		/// </summary>
		void createServerCommand(string name, string guild_id, object args);
	}
}
