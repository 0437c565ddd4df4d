/*
 * Enums for shaping server requests: UserSet picks a global or friends scope, UserFilter picks the
 * ranking field, and UserEventType names tracked user events.
 */
using Guilds.Models;

public enum UserSet {
    GLOBAL,
    FRIENDS
}

public enum UserFilter {
    EXP,
    TOKENS,
    Guild
}

/// <summary>
/// Members count up from 0 in order, and an explicit number restarts the count. start_game is 0 and
/// upgrade_with_essencess is 26. Inserting an unnumbered member shifts every later unnumbered
/// member up to the next explicit number.
/// </summary>
public enum UserEventType
{
    start_game,
    quest_completed,
    quest_accepted,
    tutorial_stage_accepeted,
    tutorial_stage_completed,
    tutorial_comleted,
    donation,
    feed,
    buy_item,
    sell_item,
    move_item,
    upgrade,
    plant_crop,
    level_up,
    send_gift,
    receive_gift,
    speed_up,
    reset_perks,
    buy_obstacle_dragon,
    skip_quest,
    uninited_item_action,
    uninited_item_click,
    custom_evt,
    rerandom_reward,
    crash,
    buy_with_essencess,
    upgrade_with_essencess,
    /// <summary>
    /// Set to 28, so no member has the value 27. The members after it continue from 29.
    /// </summary>
    Fight_learn_ability = 28,
    unlock_ability_slot,
    Fight_use_ultimate_ability,
    return_from_battle,
    go_to_battle,
    dlf,
    Fight_speed_up,
    Fight_use_dragons_in_fight,
    Fight_dragon_rank,
    Fight_league,
    Fight_league_gold_increase,
    Fight_league_real_increase,
    Fight_league_fight_win,
    Fight_league_fight_loose,
    invite,
    get_rare_egg,
    Fight_team,
    Fight_battle,
    tournament,
    receive_energy,
    spend_energy,
    tutorial_events,
    ad_reward,
    tutorial_miss_clicks,
    /// <summary>
    /// Counting on from 28, tutorial_miss_clicks is 51, so setting this to 54 leaves 52 and 53
    /// unused.
    /// </summary>
    Fight_tournament = 54,
    /// <summary>
    /// Jumps to 113, and every member from here to Funnel at 135 has its own explicit number.
    /// </summary>
    push = 113,
    Book = 114,
    ReloadApp = 115,
    app_load_start = 116,
    app_load_end = 117,
    UnityAds = 118,
    Guild = 119,
    Library = 120,
    StarterPack = 121,
    error = 122,
    mtu = 123,
    pgr = 124,
    cpu_data_dragonlands = 125,
    apa = 126,
    ins = 127,
    inr = 128,
    pst = 129,
    psr = 130,
    loading_evt = 131,
    first_interaction_required = 132,
    first_interaction_completed = 133,
    tutorial_ended = 134,
    Funnel =135
}
