// Stand-in for the game's server: one request it received (route and form fields), kept for tests.
using System.Collections.Generic;

namespace Server
{
    public class ServerRequest
    {
        public ServerRequest(string route, Dictionary<string, string> form)
        {
            Route = route;
            Form = form;
        }

        /// <summary>The path after the base URL, e.g. "status", "app/auth", "cdn/manifest".</summary>
        public string Route { get; private set; }
        public Dictionary<string, string> Form { get; private set; }
    }
}
