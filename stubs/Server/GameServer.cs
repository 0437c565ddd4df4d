// Stand-in for the game's server: answers the routes the client calls (status, auth, link, init,
// batch, switch, get_group, set_token, player_info, leaderboards, payment, ad_reward, and the guild
// directory: guild_search, guilds_top, guild_info, answered from the guilds in the players' states) and the CDN
// (manifest and bundle files from a folder) over HTTP on 127.0.0.1. It keeps the players in memory
// and runs no game rules: the client's shared logic does. Replies are JSON written with Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class GameServer : IDisposable
    {
        /// <summary>The route names sent in app_routes; each is served at BaseUrl + "app/" + name.</summary>
        public static readonly string[] Routes =
        {
            "player_info", "leaderboard", "hybrid_users", "payment", "auth", "link", "get_group", "set_token",
            "init", "batch", "switch", "fighting_leaderboard", "fighting_player_info", "ad_reward",
            "guild_search", "guilds_top", "guild_info"
        };

        private readonly object _lock = new object();
        private readonly Dictionary<string, ServerPlayer> _players = new Dictionary<string, ServerPlayer>();
        private readonly List<ServerRequest> _requests = new List<ServerRequest>();
        /// <summary>The link_key each account (code:id) was first seen with.</summary>
        private readonly Dictionary<string, string> _linkKeys = new Dictionary<string, string>();
        private HttpListener _listener;
        private int _nextUid = 1000;

        public GameServer(string contentFolder = null)
        {
            ContentFolder = contentFolder;
            Definitions = LoadDefinitions();
        }

        /// <summary>"http://127.0.0.1:port/" once started.</summary>
        public string BaseUrl { get; private set; }

        /// <summary>The status URL the client config's connection points at.</summary>
        public string StatusUrl
        {
            get { return BaseUrl + "status"; }
        }

        /// <summary>The folder the CDN serves bundles from; null serves an empty manifest.</summary>
        public string ContentFolder { get; set; }

        /// <summary>Sent in each init reply as "defs": the repo's Resources definitions file, else {}.</summary>
        public JToken Definitions { get; set; }

        /// <summary>When set, added to every successful auth/link reply as "dialog".</summary>
        public JObject AuthDialog { get; set; }

        /// <summary>Keys added to (or replacing those of) the status reply.</summary>
        public JObject StatusExtra { get; set; }

        /// <summary>
        /// When set, each batch reply carries "results": the server's verdict on each uploaded
        /// command, in order, as given here for its name ({error_code}, {failed_services} or
        /// {failed_server_commands}; {} accepts). No game rules run here, so a test gives them.
        /// </summary>
        public JObject BatchVerdicts { get; set; }

        public List<ServerRequest> Requests
        {
            get { lock (_lock) return new List<ServerRequest>(_requests); }
        }

        public List<ServerPlayer> Players
        {
            get { lock (_lock) return _players.Values.ToList(); }
        }

        public ServerPlayer FindPlayer(string uid)
        {
            lock (_lock)
            {
                ServerPlayer player;
                return uid != null && _players.TryGetValue(uid, out player) ? player : null;
            }
        }

        /// <summary>Makes a new world, optionally linked to an account.</summary>
        public ServerPlayer CreatePlayer(string linkCode = null, string linkId = null)
        {
            lock (_lock)
            {
                var player = new ServerPlayer((_nextUid++).ToString(), Guid.NewGuid().ToString("N"));
                _players.Add(player.Uid, player);
                if (linkCode != null)
                    Link(player, linkCode, linkId);
                return player;
            }
        }

        /// <summary>Listens on 127.0.0.1 (on the given port, else a free one) and returns the base URL.</summary>
        public string Start(int fixedPort = 0)
        {
            if (_listener != null)
                return BaseUrl;
            for (int attempt = 0; ; attempt++)
            {
                int port = fixedPort;
                if (port == 0)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                var listener = new HttpListener();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    listener.Start();
                }
                catch (HttpListenerException)
                {
                    listener.Close();
                    if (fixedPort == 0 && attempt < 10)
                        continue;
                    throw;
                }
                _listener = listener;
                BaseUrl = "http://127.0.0.1:" + port + "/";
                break;
            }
            HttpListener own = _listener;
            Task.Run(() => Serve(own));
            return BaseUrl;
        }

        public void Stop()
        {
            if (_listener == null)
                return;
            _listener.Close();
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Write(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.ToString()));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string route = context.Request.Url.AbsolutePath.Trim('/');
            Dictionary<string, string> form = ReadForm(context.Request);
            lock (_lock)
                _requests.Add(new ServerRequest(route, form));
            if (route.StartsWith("cdn/", StringComparison.Ordinal) && route != "cdn/manifest")
            {
                byte[] file = CdnFile(route.Substring(4));
                if (file == null)
                    Write(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                else
                    Write(context.Response, 200, ContentType(route), file);
                return;
            }
            JToken reply;
            if (route == "status")
                reply = Status();
            else if (route == "cdn/manifest")
                reply = Manifest();
            else if (route.StartsWith("app/", StringComparison.Ordinal) && Routes.Contains(route.Substring(4)))
            {
                lock (_lock)
                    reply = App(route.Substring(4), form);
            }
            else
            {
                Write(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("no route " + route));
                return;
            }
            string text = reply == null ? "null" : reply.ToString(Formatting.None);
            Write(context.Response, 200, "application/json", Encoding.UTF8.GetBytes(text));
        }

        private JObject Status()
        {
            var routes = new JObject();
            foreach (string route in Routes)
                routes[route] = route;
            var status = new JObject
            {
                ["app_url"] = BaseUrl + "app/",
                ["assets_url"] = BaseUrl + "cdn/",
                ["manifest_url"] = BaseUrl + "cdn/manifest",
                ["stats_key"] = "",
                ["stats_disabled"] = true,
                ["fight_speedup_enabled"] = true,
                ["app_routes"] = routes
            };
            if (StatusExtra != null)
                status.Merge(StatusExtra);
            return status;
        }

        private JToken App(string route, Dictionary<string, string> form)
        {
            if (route == "auth")
                return Auth(form);
            if (route == "link")
                return LinkWorld(form);
            ServerPlayer player = Session(form);
            if (player == null)
                return Error("auth_failed");
            switch (route)
            {
                case "init":
                    return new JObject
                    {
                        ["options"] = Options(player.Uid),
                        ["state"] = player.State.DeepClone(),
                        ["defs"] = Definitions != null ? Definitions.DeepClone() : new JObject()
                    };
                case "batch":
                    return Batch(player, form);
                case "switch":
                    ServerPlayer other = FindPlayer(Field(form, "target"));
                    if (other == null)
                        return Error("user_not_found");
                    return new JObject { ["options"] = Options(), ["uid"] = other.Uid, ["state"] = other.State.DeepClone() };
                case "get_group":
                    return new JObject { ["group"] = player.Group };
                case "set_token":
                    player.Token = Field(form, "token");
                    return new JObject { ["result"] = "ok" };
                case "player_info":
                case "hybrid_users":
                case "fighting_player_info":
                    return PlayerInfo(form);
                case "leaderboard":
                case "fighting_leaderboard":
                    return new JObject { ["top"] = new JArray(_players.Values.Select(p => new JObject { ["uid"] = p.Uid })) };
                case "guild_search":
                    return GuildSearch(form);
                case "guilds_top":
                    return GuildList(Guilds().OrderByDescending(g => (int?)g["level"] ?? 0).ThenByDescending(g => (int?)g["tokens_count"] ?? 0).Take(100));
                case "guild_info":
                    JToken ids = ParseOrText(Field(form, "ids"));
                    var wanted = new HashSet<string>((ids is JArray ? (JArray)ids : new JArray(ids)).Select(id => (string)id));
                    return GuildList(Guilds().Where(g => wanted.Contains((string)g["guild_id"])));
                case "payment":
                    // No store stands behind the server: no receipt is ever found paid.
                    return new JObject { ["error_code"] = "payment_not_verified", ["message"] = "no purchase was made" };
                default:
                    // ad_reward: no ad network stands behind the server, so no reward is granted.
                    return new JObject { ["error_code"] = "reward_not_verified", ["message"] = "no ad was shown" };
            }
        }

        /// <summary>
        /// Finds the world linked to link_code/link_id. An unknown account gets a new world when
        /// create is "true", else the reply null. A known account with a different link_key (other
        /// than a Facebook token, which changes) is refused.
        /// </summary>
        private JToken Auth(Dictionary<string, string> form)
        {
            string code = Field(form, "link_code");
            string id = Field(form, "link_id");
            string linkKey = Field(form, "link_key");
            ServerPlayer player = Linked(code, id);
            if (player == null)
            {
                if (Field(form, "create") != "true")
                    return null;
                player = CreatePlayer(code, id);
                if (code != "FB")
                    _linkKeys[code + ":" + id] = linkKey;
            }
            else if (code != "FB" && _linkKeys.ContainsKey(code + ":" + id) && _linkKeys[code + ":" + id] != linkKey)
                return Error("auth_failed");
            return Session(player);
        }

        /// <summary>Links the account to the world named by social_id, whose key must be auth_key.</summary>
        private JToken LinkWorld(Dictionary<string, string> form)
        {
            ServerPlayer player = FindPlayer(Field(form, "social_id"));
            if (player == null || player.Key != Field(form, "auth_key"))
                return Error("auth_failed");
            string code = Field(form, "link_code");
            string id = Field(form, "link_id");
            Link(player, code, id);
            if (code != "FB")
                _linkKeys[code + ":" + id] = Field(form, "link_key");
            return Session(player);
        }

        private void Link(ServerPlayer player, string code, string id)
        {
            foreach (ServerPlayer p in _players.Values)
            {
                string linked;
                if (p.Links.TryGetValue(code, out linked) && linked == id)
                    p.Links.Remove(code);
            }
            player.Links[code] = id;
        }

        private ServerPlayer Linked(string code, string id)
        {
            foreach (ServerPlayer p in _players.Values)
            {
                string linked;
                if (code != null && p.Links.TryGetValue(code, out linked) && linked == id)
                    return p;
            }
            return null;
        }

        private JObject Session(ServerPlayer player)
        {
            var reply = new JObject { ["uid"] = player.Uid, ["key"] = player.Key };
            if (AuthDialog != null)
                reply["dialog"] = AuthDialog.DeepClone();
            return reply;
        }

        /// <summary>The player named by the uid and key fields a game request carries.</summary>
        private ServerPlayer Session(Dictionary<string, string> form)
        {
            ServerPlayer player = FindPlayer(Field(form, "uid"));
            return player != null && player.Key == Field(form, "key") ? player : null;
        }

        /// <summary>Keeps the upload; a "state" field replaces the stored state.</summary>
        private JToken Batch(ServerPlayer player, Dictionary<string, string> form)
        {
            var batch = new JObject();
            foreach (KeyValuePair<string, string> field in form)
            {
                if (field.Key != "uid" && field.Key != "key" && field.Key != "format")
                    batch[field.Key] = ParseOrText(field.Value);
            }
            player.Batches.Add(batch);
            JObject state = batch["state"] as JObject;
            if (state != null)
                player.State = state;
            var reply = new JObject { ["options"] = Options() };
            JArray actions = batch["actions"] as JArray;
            if (BatchVerdicts != null && actions != null)
                reply["results"] = new JArray(actions.Select(a => BatchVerdicts[(string)a["name"]] ?? new JObject()));
            return reply;
        }

        /// <summary>params {users:[uid..], links:bool} (or a users field) to {uid:{links?}} for known users.</summary>
        private JToken PlayerInfo(Dictionary<string, string> form)
        {
            JObject query = ParseOrText(Field(form, "params")) as JObject ?? new JObject();
            JToken users = query["users"] ?? ParseOrText(Field(form, "users"));
            bool links = query["links"] != null && query["links"].Type == JTokenType.Boolean && (bool)query["links"];
            var reply = new JObject();
            foreach (JToken user in users is JArray ? (JArray)users : new JArray(users))
            {
                ServerPlayer player = FindPlayer((string)user);
                if (player == null)
                    continue;
                var info = new JObject { ["uid"] = player.Uid };
                if (links)
                    info["links"] = JObject.FromObject(player.Links);
                reply[player.Uid] = info;
            }
            return reply;
        }

        /// <summary>
        /// The guilds the server holds: each guild as the last uploaded state of one of its members
        /// has it ("guild", with guild_id).
        /// </summary>
        public List<JObject> Guilds()
        {
            var guilds = new Dictionary<string, JObject>();
            lock (_lock)
            {
                foreach (ServerPlayer player in _players.Values)
                {
                    JObject guild = player.State["guild"] as JObject;
                    if (guild != null && guild["guild_id"] != null)
                        guilds[(string)guild["guild_id"]] = guild;
                }
            }
            return guilds.Values.ToList();
        }

        /// <summary>
        /// name (part of the guild name, any case) and options {MinMembersCount, MaxMembersCount,
        /// MinLevelToJoin, GuildTypes:[..], OnlyAccessible}: the guilds that match.
        /// </summary>
        private JObject GuildSearch(Dictionary<string, string> form)
        {
            string name = Field(form, "name") ?? "";
            JObject options = ParseOrText(Field(form, "options")) as JObject ?? new JObject();
            JArray types = options["GuildTypes"] as JArray;
            return GuildList(Guilds().Where(g =>
            {
                int members = g["guild_members"] is JObject ? ((JObject)g["guild_members"]).Count : 0;
                return ((string)g["name"] ?? "").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0
                    && (options["MinMembersCount"] == null || members >= (int)options["MinMembersCount"])
                    && (options["MaxMembersCount"] == null || members <= (int)options["MaxMembersCount"])
                    && (options["MinLevelToJoin"] == null || ((int?)g["minimum_entry_level"] ?? 0) <= (int)options["MinLevelToJoin"])
                    && (types == null || types.Any(t => (int)t == ((int?)g["guild_type"] ?? 0)));
            }));
        }

        /// <summary>{guild_id: the guild with members_count and members (ids)} for each guild.</summary>
        private static JObject GuildList(IEnumerable<JObject> guilds)
        {
            var reply = new JObject();
            foreach (JObject guild in guilds)
            {
                var info = (JObject)guild.DeepClone();
                JObject members = guild["guild_members"] as JObject ?? new JObject();
                info["members_count"] = members.Count;
                info["members"] = new JArray(members.Properties().Select(p => p.Name));
                reply[(string)guild["guild_id"]] = info;
            }
            return reply;
        }

        /// <summary>The session's options; uid (the player's own id) is given at init.</summary>
        private static JObject Options(string uid = null)
        {
            JObject options = new JObject
            {
                ["server_time"] = (double)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                ["sq_session_id"] = Guid.NewGuid().ToString("N"),
                ["admin"] = false
            };
            if (uid != null)
                options["uid"] = uid;
            return options;
        }

        private static JObject Error(string code)
        {
            return new JObject { ["error_code"] = code };
        }

        private static string Field(Dictionary<string, string> form, string name)
        {
            string value;
            return form.TryGetValue(name, out value) ? value : null;
        }

        private static JToken ParseOrText(string text)
        {
            if (text == null)
                return JValue.CreateNull();
            try
            {
                return JToken.Parse(text);
            }
            catch (JsonReaderException)
            {
                return new JValue(text);
            }
        }

        /// <summary>{"name.unity3d": {"ver":1, "crc": md5 of the bytes}} for each .unity3d file of the folder.</summary>
        private JObject Manifest()
        {
            var manifest = new JObject();
            if (ContentFolder == null || !Directory.Exists(ContentFolder))
                return manifest;
            foreach (string file in Directory.GetFileSystemEntries(ContentFolder, "*.unity3d"))
                manifest[Path.GetFileName(file)] = new JObject { ["ver"] = 1, ["crc"] = Md5(Bundle(file)) };
            return manifest;
        }

        /// <summary>"name.ver.unity3d" (as the client asks) or the plain file name.</summary>
        private byte[] CdnFile(string name)
        {
            if (ContentFolder == null)
                return null;
            string path = Path.Combine(ContentFolder, Path.GetFileName(name));
            if (!File.Exists(path) && name.EndsWith(".unity3d", StringComparison.Ordinal))
            {
                string stem = name.Substring(0, name.Length - ".unity3d".Length);
                int dot = stem.LastIndexOf('.');
                if (dot > 0)
                    path = Path.Combine(ContentFolder, Path.GetFileName(stem.Substring(0, dot)) + ".unity3d");
            }
            return File.Exists(path) || Directory.Exists(path) ? Bundle(path) : null;
        }

        /// <summary>A bundle file as it is, or a bundle folder packed as the engine stand-in reads bundles (a zip of its files).</summary>
        private static byte[] Bundle(string path)
        {
            if (!Directory.Exists(path))
                return File.ReadAllBytes(path);
            using (var bytes = new MemoryStream())
            {
                using (var zip = new System.IO.Compression.ZipArchive(bytes, System.IO.Compression.ZipArchiveMode.Create))
                    foreach (string file in Directory.GetFiles(path).OrderBy(f => f, StringComparer.Ordinal))
                    {
                        var entry = zip.CreateEntry(Path.GetFileName(file));
                        entry.LastWriteTime = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);
                        using (Stream to = entry.Open())
                            to.Write(File.ReadAllBytes(file), 0, (int)new FileInfo(file).Length);
                    }
                return bytes.ToArray();
            }
        }

        /// <summary>Images (friends' avatars) by their type, anything else as plain bytes.</summary>
        private static string ContentType(string name)
        {
            string ext = Path.GetExtension(name).ToLowerInvariant();
            return ext == ".png" ? "image/png" : ext == ".jpg" || ext == ".jpeg" ? "image/jpeg" : "application/octet-stream";
        }

        public static string Md5(byte[] bytes)
        {
            using (MD5 md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(bytes)).Replace("-", "").ToLowerInvariant();
        }

        private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            var form = new Dictionary<string, string>();
            AddPairs(form, request.Url.Query.TrimStart('?'));
            if (request.HasEntityBody)
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                    AddPairs(form, reader.ReadToEnd());
            }
            return form;
        }

        private static void AddPairs(Dictionary<string, string> form, string text)
        {
            foreach (string pair in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                form[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
            }
        }

        private static void Write(HttpListenerResponse response, int status, string type, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.OutputStream.Close();
        }

        /// <summary>The first defs*.json or definitions*.json under the repo's Resources folder, else {}.</summary>
        private static JToken LoadDefinitions()
        {
            string resources = InCheckout("Resources");
            if (resources == null)
                return new JObject();
            string file = Directory.GetFiles(resources, "defs*.json", SearchOption.AllDirectories)
                .Concat(Directory.GetFiles(resources, "definitions*.json", SearchOption.AllDirectories))
                .FirstOrDefault();
            return file != null ? JToken.Parse(File.ReadAllText(file)) : new JObject();
        }

        /// <summary>The bundles the CDN serves for the start and the tests: stubs/Server/cdn of the checkout.</summary>
        public static string CheckoutCdnFolder()
        {
            return InCheckout(Path.Combine("stubs", "Server", "cdn"));
        }

        /// <summary>A folder of the checkout (the folder holding Game.sln above this program), or null.</summary>
        private static string InCheckout(string folder)
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                    return Directory.Exists(Path.Combine(dir.FullName, folder)) ? Path.Combine(dir.FullName, folder) : null;
            }
            return null;
        }
    }
}
