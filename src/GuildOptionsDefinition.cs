// GuildOptionsDefinition: the guild options (guilds.guild_options): member caps, caps and colours per role, creation cost, the default emblem.
using System;
using System.Collections.Generic;
using Common.Models;
using Guilds.Models;
using UnityEngine;

public class GuildOptionsDefinition : BaseDefinition
{
    /// <summary>
    /// Every value is read once, here. A missing max_members or guild_creation_cost stays 0, and a
    /// missing emblem name stays null.
    /// </summary>
    public GuildOptionsDefinition(string typeId, AJSValue hash, IDefGenerator generator) : base(typeId, hash, generator)
    {
        Options = hash;
        MaxMembers = hash.HasProperty("max_members") ? hash["max_members"].AsInt : 0;
        MaxUsers = new Dictionary<GuildRole, int>();
        // Roles come from ByRole, so names that match no role are dropped.
        foreach (var pair in ByRole(hash, "max_users"))
            MaxUsers[pair.Key] = pair.Value.AsInt;
        RoleColors = new Dictionary<GuildRole, Color>();
        foreach (var pair in ByRole(hash, "role_colors"))
            RoleColors[pair.Key] = Parsing.Converters.ColorConverter.HexToColor(pair.Value.AsString);
        // The cost is either a plain amount of gold or a price object ({game_balance: n}).
        if (hash.HasProperty("guild_creation_cost"))
        {
            var cost = hash["guild_creation_cost"];
            // A price object counts only its game balance, truncated to a whole number. A plain
            // number such as 500 is used as it is.
            GuildCreationCost = cost.IsNumber ? cost.AsInt : (int)new GameCurrency(cost).GameBalance;
        }
        EmblemDefaultBackground = String(hash, "emblem_default_background");
        EmblemDefaultBackgroundColor = Parsing.Converters.ColorConverter.HexToColor(String(hash, "emblem_default_background_color"));
        EmblemDefaultShield = String(hash, "emblem_default_shield");
        EmblemDefaultShieldColor = Parsing.Converters.ColorConverter.HexToColor(String(hash, "emblem_default_shield_color"));
        EmblemDefaultSymbol = String(hash, "emblem_default_symbol");
        EmblemDefaultSymbolColor = Parsing.Converters.ColorConverter.HexToColor(String(hash, "emblem_default_symbol_color"));
    }

    public AJSValue Options { get; private set; }
    public int MaxMembers { get; private set; }
    public Dictionary<GuildRole, int> MaxUsers { get; private set; }
    public Dictionary<GuildRole, Color> RoleColors { get; private set; }
    public int GuildCreationCost { get; private set; }
    public string EmblemDefaultBackground { get; private set; }
    public Color EmblemDefaultBackgroundColor { get; private set; }
    public string EmblemDefaultShield { get; private set; }
    public Color EmblemDefaultShieldColor { get; private set; }
    public string EmblemDefaultSymbol { get; private set; }
    public Color EmblemDefaultSymbolColor { get; private set; }

    /// <summary>
    /// Returns null when the key is missing.
    /// </summary>
    private static string String(AJSValue hash, string key)
    {
        return hash.HasProperty(key) ? hash[key].AsString : null;
    }

    /// <summary>The values of an object keyed by role name (guild_member or GuildMember).</summary>
    private static Dictionary<GuildRole, AJSValue> ByRole(AJSValue hash, string key)
    {
        var result = new Dictionary<GuildRole, AJSValue>();
        if (!hash.HasProperty(key))
            return result;
        var values = hash[key];
        // Underscores are removed and case is ignored, so "guild_member" and "GuildMember" both
        // give GuildMember. If both appear, the later one wins.
        foreach (var name in values.GetPropertyNames())
        {
            GuildRole role;
            if (Enum.TryParse(name.Replace("_", string.Empty), true, out role))
                result[role] = values[name];
        }
        return result;
    }
}
