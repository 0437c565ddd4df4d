/*
 * Runs named queries through the shared controller and parses each raw result into the requested
 * model type with the model parser. Any failure in querying or parsing is rethrown as a new
 * exception that names the query, with the original kept as its inner exception.
 */
using System;
using Common.Models;
using Guilds.Models.Services;
using Parsing;

namespace Common.SharedLogic
{
    /// <summary>
    /// Queries that calc partially calc data form shared logic storage. Use it to create models.
    /// </summary>
    internal abstract class SharedLogicQueries : ServiceBase
    {
        protected T Query<T>(string name, ServiceArguments arguments)
        {
            try
            {
                // Overwrites any Time the caller set with the current server time before the query
                // runs.
                arguments.Time = Use<ISharedController>().GetServerTimeNow();

                return Use<IModelParser>().Parse<T>(Use<ISharedController>().Query(name, arguments));
            }
            catch (Exception e)
            {
                throw new Exception("Query " + name + " with params:" + arguments + " falied.", e);
            }
        }

        protected T Query<T>(string name)
        {
            try
            {
                return Use<IModelParser>().Parse<T>(Use<ISharedController>().Query(name));
            }
            catch (Exception e)
            {
                throw new Exception("Query " + name + " falied.", e);
            }
        }
    }
}
