// User and guild info loader: keeps one object a user or guild id (and one
// avatar a user), hands it out at once with Loaded false, and fills it in when the server's player
// info route (users) or the guild directory (guilds) answers; avatars come through AvatarLoader.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Guilds.Models;
using Newtonsoft.Json;
using Parsing;
using UnityEngine;

/// <summary>
/// Caches user, guild and avatar objects by id. Callers get the cached object at once and watch its
/// Loaded flag. Later answers are copied into that same object by Fill, so every holder sees them.
/// </summary>
public class InfoLoadingService : ServiceBase, IInfoLoadingService
{
    /// <summary>
    /// Keyed by HybridId or guild id, with a null id kept as the empty string.
    /// </summary>
    private readonly Dictionary<string, UserInfo> _users = new Dictionary<string, UserInfo>();
    private readonly Dictionary<string, GuildInfo> _guilds = new Dictionary<string, GuildInfo>();
    private readonly Dictionary<string, DelayedLoadable<UserInfo, Texture>> _avatars = new Dictionary<string, DelayedLoadable<UserInfo, Texture>>();
    /// <summary>
    /// Avatar loads in flight; a key here means that avatar is still loading.
    /// </summary>
    private readonly Dictionary<string, AvatarLoader> _avatarLoaders = new Dictionary<string, AvatarLoader>();
    /// <summary>
    /// Ids whose loading was cancelled while in flight. An answer for them is ignored, and the next
    /// request for them asks again.
    /// </summary>
    private readonly HashSet<string> _cancelledUsers = new HashSet<string>();
    private readonly HashSet<string> _cancelledGuilds = new HashSet<string>();

    public void StoreGuildsInCache(IEnumerable<GuildInfo> guildsToStore)
    {
        foreach (GuildInfo guild in guildsToStore)
        {
            GuildInfo known;
            // A different object already cached under the id is filled in place, so references
            // already handed out see the new values. Fill leaves its Loaded flag as it was.
            if (_guilds.TryGetValue(guild.GuildId.Value, out known) && !ReferenceEquals(known, guild))
                Fill(known, guild);
            else
                _guilds[guild.GuildId.Value] = guild;
        }
    }

    public GuildInfo GetGuildFromCacheOrDownload(SId<Guild> id)
    {
        return GetGuildsFromCacheOrDownload(new[] { id }).First();
    }

    public List<GuildInfo> GetGuildsFromCacheOrDownload(IEnumerable<SId<Guild>> ids)
    {
        var result = new List<GuildInfo>();
        var missing = new List<string>();
        foreach (SId<Guild> id in ids)
        {
            GuildInfo guild;
            // A null id value is cached under the empty string. A guild that was cancelled and is
            // still not loaded is asked for again: Remove both tests and clears the cancel mark,
            // so the new answer is not ignored.
            if (!_guilds.TryGetValue(id.Value ?? "", out guild))
            {
                guild = new GuildInfo(Container) { GuildId = id, Loaded = false, Members = new List<UserId>() };
                _guilds[id.Value ?? ""] = guild;
                missing.Add(id.Value);
            }
            else if (!guild.Loaded && _cancelledGuilds.Remove(id.Value ?? ""))
                missing.Add(id.Value);
            result.Add(guild);
        }
        // One request covers all missing ids, and the callback gets the same list of ids.
        if (missing.Count > 0)
            ((GuildService)Use<IGuildService>()).GetGuildInfos(missing, GuildsLoaded(missing));
        return result;
    }

    private Action<Dictionary<string, GuildInfo>> GuildsLoaded(List<string> ids)
    {
        return found =>
        {
            foreach (string id in ids)
            {
                // Every id in the list was cached when the request was made, so this lookup finds
                // it.
                GuildInfo guild = _guilds[id ?? ""];
                if (_cancelledGuilds.Contains(id ?? ""))
                    continue;
                GuildInfo loaded;
                if (found.TryGetValue(id ?? "", out loaded))
                    Fill(guild, loaded);
                // Set even when the directory did not return the guild, so a waiting caller ends
                // up with a loaded guild that holds only its id.
                Use<IModelParser>().SetProperty(guild, g => g.Loaded, true);
            }
        };
    }

    public List<UserInfo> GetUsersFromCacheOrDownload(IEnumerable<UserId> userIds)
    {
        var result = new List<UserInfo>();
        var missing = new List<string>();
        foreach (UserId id in userIds)
        {
            // Users are keyed by HybridId. As with guilds, a user who was cancelled and is still
            // not loaded is asked for again and its cancel mark is cleared.
            string key = id.HybridId ?? "";
            UserInfo user;
            if (!_users.TryGetValue(key, out user))
            {
                user = new UserInfo { UserId = id, UserName = "", Loaded = false };
                _users[key] = user;
                missing.Add(key);
            }
            else if (!user.Loaded && _cancelledUsers.Remove(key))
                missing.Add(key);
            result.Add(user);
        }
        if (missing.Count > 0)
            LoadUsers(missing);
        return result;
    }

    public UserInfo GetUserFromCacheOrDownload(UserId userId)
    {
        return GetUsersFromCacheOrDownload(new[] { userId }).First();
    }

    /// <summary>The player info route answers {uid: {fields}}; a user it does not know ends loaded with no more than its id.</summary>
    private void LoadUsers(List<string> ids)
    {
        IConfig config = Use<IConfig>();
        var loader = new JSONLoader(config.Factory);
        Action<bool> done = ok =>
        {
            // On failure data is null, so every requested user ends up loaded with only its id and
            // an empty name.
            AJSValue data = ok ? loader.Data : null;
            foreach (string id in ids)
            {
                UserInfo user = _users[id];
                if (_cancelledUsers.Contains(id))
                    continue;
                if (data != null && data.HasProperty(id) && !data.GetProperty(id).IsNull)
                    Fill(user, Use<IModelParser>().Parse<UserInfo>(data.GetProperty(id)));
                Use<IModelParser>().SetProperty(user, u => u.Loaded, true);
            }
        };
        // Success and failure both end in done, so waiting users are marked loaded either way.
        loader.OnComplete += l => done(true);
        loader.OnError += l =>
        {
            DebugLogs.D.LogError((object)"Guilds", (object)"User info request failed");
            done(false);
        };
        // Sent as one form field, params, holding JSON such as {"users":["a","b"]}.
        string query = JsonConvert.SerializeObject(new Dictionary<string, object> { { "users", ids } });
        loader.Load(new JsonGameRequest(config.GetRouteURL(config.PlayerInfoRoute), new Dictionary<string, string> { { "params", query } }, Container).ToWebRequest(), "player_info");
    }

    public DelayedLoadable<UserInfo, Texture> GetAvatarFromCacheOrDownload(UserInfo userInfo)
    {
        string key = userInfo.UserId.HybridId ?? "";
        DelayedLoadable<UserInfo, Texture> avatar;
        // An avatar that is loaded or still loading is shared. Otherwise the load starts again on
        // the cached object.
        if (_avatars.TryGetValue(key, out avatar) && (avatar.Loaded || _avatarLoaders.ContainsKey(key)))
            return avatar;
        if (avatar == null)
        {
            avatar = new DelayedLoadable<UserInfo, Texture>(userInfo);
            _avatars[key] = avatar;
        }
        if (userInfo.SocialNetwork == null || userInfo.SocialNetwork.AvatarLoaderType == null || string.IsNullOrEmpty(userInfo.PhotoUrl))
        {
            // No network to load a picture from: the load ends at once, with no texture.
            avatar.Loaded = true;
            return avatar;
        }
        AvatarLoader loader = AvatarLoader.Create(userInfo);
        _avatarLoaders[key] = loader;
        // Both outcomes run the same end: the loader is forgotten, its picture is set and the
        // avatar is marked loaded.
        Action<AvatarLoader> end = l =>
        {
            _avatarLoaders.Remove(key);
            Use<IModelParser>().SetProperty(avatar, a => a.Item, l.Avatar);
            Use<IModelParser>().SetProperty(avatar, a => a.Loaded, true);
        };
        loader.onComplete += end;
        loader.onFail += end;
        loader.LoadAvatar();
        return avatar;
    }

    public List<DelayedLoadableUserWithTexture> GetUsersWithAvatarsFromCacheOrDownload(IEnumerable<UserId> usersIds)
    {
        return GetUsersFromCacheOrDownload(usersIds).Select(WithAvatar).ToList();
    }

    public DelayedLoadableUserWithTexture GetUserWithAvatarFromCacheOrDownload(UserId userId)
    {
        return WithAvatar(GetUserFromCacheOrDownload(userId));
    }

    /// <summary>The user, then the avatar once the user (and so the picture's address) has loaded.</summary>
    private DelayedLoadableUserWithTexture WithAvatar(UserInfo user)
    {
        var result = new DelayedLoadableUserWithTexture(user);
        var binder = new ModelBindingService.Binder(Use<IModelBindingService>());
        Action loadAvatar = () =>
        {
            DelayedLoadable<UserInfo, Texture> avatar = GetAvatarFromCacheOrDownload(user);
            // Waits for Loaded to turn true. The call with false and true below covers an avatar
            // that is already loaded.
            PropertyChanged<bool> avatarDone = (o, n) =>
            {
                if (!n)
                    return;
                // Releases every binding this binder holds before the result is completed.
                binder.Release();
                Use<IModelParser>().SetProperty(result, r => r.Texture, avatar.Item);
                Use<IModelParser>().SetProperty(result, r => r.Loaded, true);
            };
            if (avatar.Loaded)
                avatarDone(false, true);
            else
                binder.BindProperty(avatar, a => a.Loaded, avatarDone);
        };
        if (user.Loaded)
            loadAvatar();
        else
            binder.BindProperty(user, u => u.Loaded, (o, n) =>
            {
                if (!n)
                    return;
                // Only the user binding is released here, because the binder is still needed for
                // the avatar.
                binder.Release(user);
                loadAvatar();
            });
        return result;
    }

    public void CancelUserLoading(UserId id)
    {
        UserInfo user;
        // Only a user still loading can be cancelled, and the mark makes the LoadUsers callback
        // skip it.
        if (_users.TryGetValue(id.HybridId ?? "", out user) && !user.Loaded)
            _cancelledUsers.Add(id.HybridId ?? "");
    }

    public void CancelGuildLoading(SId<Guild> id)
    {
        GuildInfo guild;
        if (_guilds.TryGetValue(id.Value ?? "", out guild) && !guild.Loaded)
            _cancelledGuilds.Add(id.Value ?? "");
    }

    public void CancelTextureLoading(UserId id)
    {
        AvatarLoader loader;
        string key = id.HybridId ?? "";
        // Only an avatar in flight is cancelled. Dropping its cached object too makes the next
        // request start a fresh load.
        if (!_avatarLoaders.TryGetValue(key, out loader))
            return;
        _avatarLoaders.Remove(key);
        _avatars.Remove(key);
        loader.Dispose();
    }

    public string GetDebugInfo()
    {
        // Counts the entries and how many are still loading. An avatar counts as loading while its
        // loader is registered.
        return string.Format("users: {0} ({1} loading), guilds: {2} ({3} loading), avatars: {4} ({5} loading)",
            _users.Count, _users.Values.Count(u => !u.Loaded), _guilds.Count, _guilds.Values.Count(g => !g.Loaded),
            _avatars.Count, _avatarLoaders.Count);
    }

    public void Reset()
    {
        // Loaders are disposed from a copied list, so the loop does not run over the dictionary
        // while it may change.
        foreach (AvatarLoader loader in _avatarLoaders.Values.ToList())
            loader.Dispose();
        _avatarLoaders.Clear();
        _avatars.Clear();
        _users.Clear();
        _guilds.Clear();
        _cancelledUsers.Clear();
        _cancelledGuilds.Clear();
    }

    /// <summary>Copies what a load brought into the object handed out, keeping its id and its Loaded flag for the caller's notice.</summary>
    private static void Fill<T>(T target, T loaded)
    {
        foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Only public properties with a public setter and no index parameters are copied.
            if (!property.CanRead || !property.CanWrite || property.GetSetMethod() == null || property.GetIndexParameters().Length > 0)
                continue;
            if (property.Name == "Loaded" || property.Name == "UserId" || property.Name == "GuildId")
                continue;
            object value = property.GetValue(loaded, null);
            // A null in the answer keeps the target's value. A non-null value, even an empty
            // string, overwrites it.
            if (value != null)
                property.SetValue(target, value, null);
        }
    }
}
