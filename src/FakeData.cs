// Fake data of its test scenes: the server's status reply (the config) that
// a scene uses without asking the server - the app routes under the client's own base URL.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class FakeData
{
    private static readonly string[] Routes =
    {
        "player_info", "leaderboard", "hybrid_users", "payment", "auth", "link", "get_group", "set_token",
        "init", "batch", "switch", "fighting_leaderboard", "fighting_player_info", "ad_reward"
    };

    public static readonly FakeData I = new FakeData();

    public AJSValue Config()
    {
        var config = new Dictionary<string, object>
        {
            { "app_url", global::Config.Instance.BaseURL + "app/" },
            { "stats_disabled", true },
            { "app_routes", Routes.ToDictionary(r => r, r => r) }
        };
        return Helper.JSON.ToValue(JsonConvert.SerializeObject(config));
    }
}
