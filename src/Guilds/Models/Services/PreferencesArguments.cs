/*
 * Argument types for updating Preferences and for setting the friend id list; FriendsIds stays
 * null until assigned.
 */
using Common.Models;

namespace Guilds.Models.Services
{
    public class UpdatePreferencesArguments : ServiceArguments
    {
        public Preferences Preferences { get; set; }
    }

	public class FriendshipSetArguments : ServiceArguments
	{
		public System.Collections.Generic.List<UserId> FriendsIds { get; set; }
	}
}
