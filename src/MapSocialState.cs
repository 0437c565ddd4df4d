/*
 * Whose map is shown: the local player's, a friend's or a stranger's.
 */
using Guilds.Models;

public enum MapSocialState {
    LOCAL_MAP,
    FRIEND_MAP,
    STRANGER_MAP
}
