/*
 * Resettable service that caches guild info, user info and user avatar textures. Each lookup
 * returns a cached entry or downloads it, either for one id or for a list of ids. Avatar results
 * come as DelayedLoadable wrappers that pair a user with a texture. Pending user, guild or texture
 * loads can be cancelled by id, and GetDebugInfo returns a string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Guilds.Models;
using Newtonsoft.Json;

/// <summary>
/// Service provides texture loading for users and guilds avatars.
/// </summary>
public interface IInfoLoadingService : IServiceBase, IResettable
{
    void StoreGuildsInCache(IEnumerable<GuildInfo> guildsToStore);

    GuildInfo GetGuildFromCacheOrDownload(SId<Guild> id);

    List<GuildInfo> GetGuildsFromCacheOrDownload(IEnumerable<SId<Guild>> ids);

    List<UserInfo> GetUsersFromCacheOrDownload(IEnumerable<UserId> userIds);

    UserInfo GetUserFromCacheOrDownload(UserId userId);

    DelayedLoadable<UserInfo, Texture> GetAvatarFromCacheOrDownload(UserInfo userInfo);

    List<DelayedLoadableUserWithTexture> GetUsersWithAvatarsFromCacheOrDownload(IEnumerable<UserId> usersIds);

    DelayedLoadableUserWithTexture GetUserWithAvatarFromCacheOrDownload(UserId userId);

    void CancelUserLoading(UserId id);

    void CancelGuildLoading(SId<Guild> id);

    void CancelTextureLoading(UserId id);

    string GetDebugInfo();
}
