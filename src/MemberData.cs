/*
 * Wraps a user's info with a list position and an optional GuildMember. Role and HelpsCount prefer
 * GuildMember, then UserInfo.GuildMemberInfo, and otherwise fall back to GuildRole.GuildMember and
 * 0.
 */
using Guilds.Models;
using UnityEngine;

public class MemberData
{
	public MemberData(UserInfo userInfo, int order, GuildMember guildMember)
	{
		this.UserInfo = userInfo;
		this.Order = order;
		this.GuildMember = guildMember;
	}

	public UserInfo UserInfo { get; private set; }

	public int Order { get; set; }

	public GuildMember GuildMember { get; set; }

	/// <summary>
	/// When GuildMember is null, UserInfo must be non-null, because the fallbacks dereference it.
	/// </summary>
	public GuildRole Role
	{
		get
		{
			if (this.GuildMember != null)
			{
				return this.GuildMember.GuildRole;
			}
			if (this.UserInfo.GuildMemberInfo != null)
			{
				return this.UserInfo.GuildMemberInfo.GuildRole;
			}
			return GuildRole.GuildMember;
		}
	}

	public int HelpsCount
	{
		get
		{
			if (this.GuildMember != null)
			{
				return this.GuildMember.HelpsCount;
			}
			if (this.UserInfo.GuildMemberInfo != null)
			{
				return this.UserInfo.GuildMemberInfo.HelpsCount;
			}
			return 0;
		}
	}
}
