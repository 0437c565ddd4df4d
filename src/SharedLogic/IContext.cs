/*
 * Declares the entry points into a shared logic context: init with definitions and a group,
 * execute and tryExecute commands by name with params and a hash, queries, server response
 * handling, and predicates that classify command names.
 */
namespace SharedLogic
{
	public interface IContext
	{
		void init(string definitions, object group);
		void updateGroup(object group);
		object execute(string name, object @params, string hash);
		object query(string name, object args);
		object handle_server_response(object response);
		void resetStorage();
		object getDefinitions();
		bool isGuildCommand(string name);
		bool isImmediateCommand(string name);
		bool isDelayedCommand(string name);
		bool isSkippableCommand(string name);
		bool isSkippableService(string name);
		string getUseServiceCommandName(string serviceId);
		object tryExecute(string name, object @params, string hash);
		void createServerCommand(string guild_id, string name, object args);
	}
}
