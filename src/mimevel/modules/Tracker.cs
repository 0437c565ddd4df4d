/*
 * Sends analytics events for gameplay, guild, library and starter-pack activity through
 * globals.context.env.trackEvent. Each event carries three category strings, an event name, an
 * integer value, an optional level and a data object. Most event methods read the player's level
 * from globals.context.storage under "player.level", using 0 when it is absent. Guild events add
 * the guild level and an object holding the guild id, taken either from
 * globals.context.player.guild or from a StatisticsInfo object passed in. Static helpers turn
 * guild types, role names and request states into the strings sent, and throw on values they do
 * not know.
 */
namespace mimevel.modules {
    using System;
    
    
    /// <summary>
    /// Keeps one piece of state, EMPTY_DATA, and reads everything else from globals.context each
    /// time a method runs. Two calls for the same event can therefore send different levels or
    /// guild ids if the context changed between them. Deriving from HxObject lets dynamic code
    /// reach the members through the field-hash overrides at the end of the class.
    /// </summary>
    public class Tracker : global::haxe.lang.HxObject {
        
        /// <summary>
        /// The data object passed by the event methods that have no payload of their own. It is one
        /// reference per instance, so every such event hands trackEvent the same object. The
        /// runtime setters below can replace it, and after that every later event that passes
        /// EMPTY_DATA carries the new value.
        /// </summary>
        public object EMPTY_DATA;
        
        
        /// <summary>
        /// Builds an instance without running __hx_ctor_mimevel_modules_Tracker. EMPTY_DATA stays
        /// null until something assigns it, and every event that passes EMPTY_DATA would then send
        /// null as its data.
        /// </summary>
        public Tracker(global::haxe.lang.EmptyObject empty) {
        }
        
        
        /// <summary>
        /// Normal construction path: it delegates to the static constructor helper so that
        /// EMPTY_DATA holds an empty DynamicObject before any event method runs.
        /// </summary>
        public Tracker() {
            #line 27 "haxe/Tracker.hx"
            // Without this call EMPTY_DATA would stay null, which is the state the EmptyObject
            // constructor leaves.
            global::mimevel.modules.Tracker.__hx_ctor_mimevel_modules_Tracker(this);
        }
        
        
        /// <summary>
        /// Static so that the runtime can run the initialisation separately from object allocation.
        /// Its only job is to give EMPTY_DATA a fresh empty object.
        /// </summary>
        public static   void __hx_ctor_mimevel_modules_Tracker(global::mimevel.modules.Tracker __hx_this) {
            #line 28 "haxe/Tracker.hx"
            // Four empty arrays mean no object-typed fields and no numeric fields, so the payload
            // is a dynamic object with no fields at all.
            __hx_this.EMPTY_DATA = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
        }
        
        
        /// <summary>
        /// Maps the numeric guild type reported by the guild module to the string used in event
        /// categories. Only 0, 1 and 2 are accepted.
        /// </summary>
        public static   string GetGuildType(int guildType) {
            #line 32 "haxe/Tracker.hx"
            // Example: 1 returns "by_request". Any other number, including a negative one, reaches
            // the default branch.
            switch (guildType) {
                case 0:
                {
                    #line 34 "haxe/Tracker.hx"
                    return "open";
                }
                
                
                case 1:
                {
                    #line 36 "haxe/Tracker.hx"
                    return "by_request";
                }
                
                
                case 2:
                {
                    #line 38 "haxe/Tracker.hx"
                    return "closed";
                }
                
                
                default:
                {
                    #line 40 "haxe/Tracker.hx"
                    // Example: 7 throws a wrapped Error whose message is "Unknown guild type: 7".
                    // Callers that compute their event strings before calling trackEvent therefore
                    // send nothing when the type is unknown.
                    throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Unknown guild type: ", global::haxe.lang.Runtime.toString(((int) (guildType)))), default(string)));
                }
                
            }
        }
        
        
        /// <summary>
        /// Maps a role name such as "Head" to the lowercase label sent in role events; "Head"
        /// becomes "lead". Matching is case-sensitive, so "head" is rejected.
        /// </summary>
        public static   string GetGuildRole(string guildRole) {
            #line 43 "haxe/Tracker.hx"
            // A null role becomes the empty string here, so it does not fail in the switch itself;
            // it matches no case and falls to the throwing default.
            switch (( guildRole??"" )) {
                case "Elder":
                {
                    #line 45 "haxe/Tracker.hx"
                    return "elder";
                }
                
                
                case "GuildMember":
                {
                    #line 47 "haxe/Tracker.hx"
                    return "member";
                }
                
                
                case "Head":
                {
                    #line 49 "haxe/Tracker.hx"
                    return "lead";
                }
                
                
                case "Mentor":
                {
                    #line 51 "haxe/Tracker.hx"
                    return "mentor";
                }
                
                
                case "NotInGuild":
                {
                    #line 53 "haxe/Tracker.hx"
                    return "not_in_guild";
                }
                
                
                default:
                {
                    #line 55 "haxe/Tracker.hx"
                    // Unknown roles abort the calling log method before any event is sent, because
                    // every caller looks up the role before calling trackEvent.
                    throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Unknown guild role: ", guildRole), default(string)));
                }
                
            }
        }
        
        
        /// <summary>
        /// Converts a request state string into a yes/no outcome: "Accepted" gives true and
        /// "Rejected" gives false. Every other value throws.
        /// </summary>
        public static   bool GetResponseResult(string requestState) {
            #line 58 "haxe/Tracker.hx"
            // string.Equals is ordinal and case-sensitive, and a null state matches neither
            // literal, so null ends up at the throw below.
            if (string.Equals(requestState, "Accepted")) {
                #line 60 "haxe/Tracker.hx"
                return true;
            }
            
            #line 63 "haxe/Tracker.hx"
            if (string.Equals(requestState, "Rejected")) {
                #line 65 "haxe/Tracker.hx"
                return false;
            }
            
            #line 67 "haxe/Tracker.hx"
            // Callers invoke this first, so a state such as "Pending" aborts the whole log call
            // rather than logging a guessed outcome.
            throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Unknown response ", requestState), default(string)));
        }
        
        
        /// <summary>
        /// Passes an event straight through with no lookups. Note that the parameter order here
        /// (name, value, level, data, st1, st2, st3) differs from trackEvent's order, which starts
        /// with st1, st2, st3 and then name.
        /// </summary>
        public  void log(string name, int value, int level, object data, string st1, string st2, string st3) {
            #line 69 "haxe/Tracker.hx"
            // The level is wrapped as a present Null<int>, so a caller passing 0 sends 0 rather
            // than an absent level.
            global::haxe.root.globals.context.env.trackEvent(st1, st2, st3, name, value, new global::haxe.lang.Null<int>(level, true), data);
        }
        
        
        /// <summary>
        /// Returns the stored player level, or 0 when storage has no "player.level" property. The
        /// event methods repeat this same expression inline rather than calling here, so a change
        /// to how the level is read has to be made in each of them too.
        /// </summary>
        public  int getPlayerLevel() {
            #line 71 "haxe/Tracker.hx"
            // has_property is checked first, so a player with no saved level never reaches
            // getProperty for a missing key.
            if (global::haxe.root.globals.context.storage.has_property("player.level")) {
                #line 73 "haxe/Tracker.hx"
                return global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true));
            }
            else {
                #line 76 "haxe/Tracker.hx"
                // 0 stands for "no level known", and events then report level 0 instead of
                // failing.
                return 0;
            }
            #line 71 "haxe/Tracker.hx"
        }
        
        
        /// <summary>
        /// Returns the guild module's level unconverted, typed as object. The event methods call
        /// currentGuildLevel themselves and convert it with Runtime.toInt.
        /// </summary>
        public  object getGuildLevel() {
            #line 78 "haxe/Tracker.hx"
            return global::haxe.root.globals.context.player.guild.currentGuildLevel();
        }
        
        
        /// <summary>
        /// Builds the same one-field guild payload that the guild event methods build inline,
        /// filled with the id of the guild the player is currently in.
        /// </summary>
        public  object getGuildData() {
            #line 80 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 80 "haxe/Tracker.hx"
            // The object has a single object-typed slot holding the id and no numeric slots.
            return new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
        }
        
        
        /// <summary>
        /// Same payload shape as getGuildData, but for a caller-supplied guild id, so events about
        /// another guild can carry that guild's id.
        /// </summary>
        public  object getGuildDataOf(string guildId) {
            #line 82 "haxe/Tracker.hx"
            return new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guildId}, new int[]{}, new double[]{});
        }
        
        
        /// <summary>
        /// Sends one event per reason object, all sharing the same value. Each reason supplies its
        /// own st1, st2, st3, name, level and data fields.
        /// </summary>
        public virtual  void simpleLogEvent(int value, global::haxe.root.Array<object> reasons) {
            #line 86 "haxe/Tracker.hx"
            // A null or empty reasons array sends nothing and returns quietly.
            if (( ( ( reasons != null ) ) && ( reasons.length > 0 ) )) {
                #line 88 "haxe/Tracker.hx"
                {
                    #line 88 "haxe/Tracker.hx"
                    int index = 0;
                    #line 89 "haxe/Tracker.hx"
                    global::haxe.root.Array<object> items = reasons;
                    #line 88 "haxe/Tracker.hx"
                    // Example: value 5 with two reasons sends two events, each with value 5 and
                    // each reason's own categories.
                    while (( index < items.length )) {
                        #line 89 "haxe/Tracker.hx"
                        object reason = items[index];
						
						#line 88 "haxe/Tracker.hx"
                        // The index advances before the call, so if a trackEvent call or a field
                        // read throws partway through, the events already sent for earlier reasons
                        // stay sent.
                        ++index;
                        #line 90 "haxe/Tracker.hx"
                        // The level is read as a number through getField_f and truncated to int
                        // before being wrapped, so a reason level of 3.0 is sent as 3.
                        global::haxe.root.globals.context.env.trackEvent(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "st1", 5744752, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "st2", 5744753, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "st3", 5744754, true)), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "name", 1224700491, true)), value, new global::haxe.lang.Null<int>(((int) (global::haxe.lang.Runtime.getField_f(reason, "level", 1919096196, true)) ), true), global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true));
                    }
                    
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Like simpleLogEvent, but for a resource amount: the resource type string takes part in
        /// building the categories. Null or empty reasons send nothing.
        /// </summary>
        public virtual  void logResource(string type, int value, global::haxe.root.Array<object> reasons) {
            #line 94 "haxe/Tracker.hx"
            if (( ( ( reasons != null ) ) && ( reasons.length > 0 ) )) {
                #line 96 "haxe/Tracker.hx"
                {
                    #line 96 "haxe/Tracker.hx"
                    int index = 0;
                    #line 97 "haxe/Tracker.hx"
                    global::haxe.root.Array<object> items = reasons;
                    #line 96 "haxe/Tracker.hx"
                    while (( index < items.length )) {
                        #line 97 "haxe/Tracker.hx"
                        object reason = items[index];
						
						#line 96 "haxe/Tracker.hx"
                        ++index;
                        #line 98 "haxe/Tracker.hx"
                        // st1 comes from Reason_Impl_.getParam given the reason, the type and the
                        // value. st2, name, level and data come straight from the reason. st3 is
                        // the type itself when the reason's format field is 0, and the reason's
                        // own st3 otherwise. Example: format 0 and type "food" give st3 "food";
                        // format 1 uses the reason's st3 instead.
                        global::haxe.root.globals.context.env.trackEvent(global::mimevel.modules._Reason.Reason_Impl_.getParam(reason, type, value), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "st2", 5744753, true)), ( ( ((int) (global::haxe.lang.Runtime.getField_f(reason, "format", 2106494775, true)) ) == 0 ) ? type : global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "st3", 5744754, true)) ), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reason, "name", 1224700491, true)), value, new global::haxe.lang.Null<int>(((int) (global::haxe.lang.Runtime.getField_f(reason, "level", 1919096196, true)) ), true), global::haxe.lang.Runtime.getField(reason, "data", 1113806378, true));
                    }
                    
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Logs obtaining a dragon egg under "get_dragon" with value 1. st2 records whether the egg
        /// was sold or placed.
        /// </summary>
        public virtual  void logEgg(string dragon_type_id, bool sell) {
            #line 102 "haxe/Tracker.hx"
            // Same level rule as getPlayerLevel: the stored "player.level", or 0 when it is
            // absent.
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 103 "haxe/Tracker.hx"
            // st3 is left null and the dragon type id becomes the event name. Example: sell=false
            // and id "fire" send ("get_dragon", "place", null, "fire", 1).
            global::haxe.root.globals.context.env.trackEvent("get_dragon", ( ( sell ) ? ("sell") : ("place") ), default(string), dragon_type_id, 1, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Logs a dragon token event under st1 "Book". The caller's getLose string goes into st2
        /// and the token id into st3, with value 1.
        /// </summary>
        public virtual  void logDragonToken(string dragonTypeId, string tokenId, string getLose) {
            #line 106 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 107 "haxe/Tracker.hx"
            // Argument order: st2 is getLose, st3 is tokenId, and the event name is the dragon
            // type id.
            global::haxe.root.globals.context.env.trackEvent("Book", getLose, tokenId, dragonTypeId, 1, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Records a fight won in one strike as a fight_strike event named "one_shot" with value 1.
        /// Both middle categories are null.
        /// </summary>
        public virtual  void logOneShotDefeat() {
            #line 110 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 111 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("fight_strike", default(string), default(string), "one_shot", 1, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Shares the "fight_strike" category with logOneShotDefeat but uses the name
        /// "strike_count" and sends the strike count as the value.
        /// </summary>
        public virtual  void logStrikeInFight(int count) {
            #line 114 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 115 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("fight_strike", default(string), default(string), "strike_count", count, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Sends the new league stage as the value of a "league" event named
        /// "dlf_league_new_stage".
        /// </summary>
        public virtual  void logLeagueNewStage(int stage) {
            #line 118 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 119 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("league", default(string), default(string), "dlf_league_new_stage", stage, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Builds a league_change event from storage alone. It takes the new stage, the team power
        /// and the battle team, and attaches one summary object per dragon in the team.
        /// </summary>
        public virtual  void logLeagueChange() {
            #line 122 "haxe/Tracker.hx"
            // Unlike player.level, the league and team keys are read without a has_property check.
            int new_stage = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.league.stage", true));
            #line 123 "haxe/Tracker.hx"
            int dragons_team_power = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.dragons_team_power", true));
            #line 125 "haxe/Tracker.hx"
            // The stored battle team is converted from an untyped Array into an Array<int> of
            // dragon ids, which are used below as storage keys.
            global::haxe.root.Array<int> battle_team = ((global::haxe.root.Array<int>) (global::haxe.root.Array<object>.__hx_cast<int>(((global::haxe.root.Array) (global::haxe.root.globals.context.storage.getProperty("player.battle_team", true))))) );
            #line 127 "haxe/Tracker.hx"
            global::haxe.root.Array<object> dragons = new global::haxe.root.Array<object>(new object[]{});
            #line 128 "haxe/Tracker.hx"
            {
                #line 128 "haxe/Tracker.hx"
                int index = 0;
                #line 129 "haxe/Tracker.hx"
                global::haxe.root.Array<int> team = battle_team;
                #line 128 "haxe/Tracker.hx"
                // Loops over the team in order, so the dragons array lists the summaries in the
                // same order as player.battle_team. An empty team gives an empty array.
                while (( index < team.length )) {
                    #line 129 "haxe/Tracker.hx"
                    int dragon_id = team[index];
					
					#line 128 "haxe/Tracker.hx"
                    ++index;
                    #line 130 "haxe/Tracker.hx"
                    // Each dragon's stored record lives under "map.dragons." followed by its id;
                    // id 42 reads "map.dragons.42".
                    object dragon_data = global::haxe.root.globals.context.storage.getProperty(global::haxe.lang.Runtime.concat("map.dragons.", global::haxe.lang.Runtime.toString(dragon_id) ), true);
                    #line 132 "haxe/Tracker.hx"
                    // The record's skill_slots are cast to an object array and passed to the map's
                    // dragon module, which returns the ids of the selected skills.
                    global::haxe.root.Array<int> dragon_active_skills = global::haxe.root.globals.context.map.dragons.getSelectedSkillIds(((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(dragon_data, "skill_slots", 1863860295, true))))) ));
                    #line 133 "haxe/Tracker.hx"
                    object dragon_info = default(object);
                    #line 134 "haxe/Tracker.hx"
                    string dragon_type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(dragon_data, "type_id", 2027188096, true));
                    #line 135 "haxe/Tracker.hx"
                    // victory_count is kept as a Null<int> so that a missing count can travel as
                    // an absent value through toDynamic below instead of being forced to a number.
                    global::haxe.lang.Null<int> times_won = global::haxe.lang.Null<object>.ofDynamic<int>(global::haxe.lang.Runtime.getField(dragon_data, "victory_count", 1930600802, true));
                    #line 136 "haxe/Tracker.hx"
                    // feed_counter is read numerically and truncated to int; it is stored again as
                    // a double in the summary's numeric slots.
                    int feeding_progress = ((int) (global::haxe.lang.Runtime.getField_f(dragon_data, "feed_counter", 616977883, true)) );
                    #line 137 "haxe/Tracker.hx"
                    // The summary has three object slots (selected skill ids, type id, victory
                    // count) and two numeric slots (feed counter and dragon id).
                    dragon_info = new global::haxe.lang.DynamicObject(new int[]{((int) (115) ), ((int) (116) ), ((int) (118) )}, new object[]{dragon_active_skills, dragon_type, times_won.toDynamic()}, new int[]{((int) (102) ), ((int) (23515) )}, new double[]{((double) (feeding_progress) ), ((double) (dragon_id) )});
                    #line 138 "haxe/Tracker.hx"
                    dragons.push(dragon_info);
                }
                
            }
            
            #line 141 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 142 "haxe/Tracker.hx"
            // The stage becomes the st2 string through Std.string, so stage 4 sends "4". The team
            // power is the value and the dragon summaries are the data.
            global::haxe.root.globals.context.env.trackEvent("league_change", global::haxe.root.Std.@string(new_stage), default(string), "team_strength", dragons_team_power, new global::haxe.lang.Null<int>(player_level, true), dragons);
        }
        
        
        /// <summary>
        /// Sends the current team power as the value of a "league" event named
        /// "dragons_team_power", with no extra data.
        /// </summary>
        public virtual  void logDragonsTeamPowerChange(int dragons_team_power) {
            #line 145 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 146 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("league", default(string), default(string), "dragons_team_power", dragons_team_power, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Same shape as logDragonsTeamPowerChange, but with the name "team_power_league" and the
        /// league's team power as the value.
        /// </summary>
        public virtual  void logTeamPowerLeagueChange(int team_power_league) {
            #line 149 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 150 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("league", default(string), default(string), "team_power_league", team_power_league, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Sends a dragon's new rank as the value and carries the dragon id in a payload object
        /// made for this call.
        /// </summary>
        public virtual  void logDragonNewRank(int rank, int dragonId) {
            #line 153 "haxe/Tracker.hx"
            // A fresh object is built each time rather than adding dragon_id to EMPTY_DATA, which
            // keeps the shared empty payload empty for the other events.
            object logData = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
            #line 154 "haxe/Tracker.hx"
            global::haxe.root.Reflect.setField(logData, "dragon_id", dragonId);
            #line 155 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 156 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("league", default(string), default(string), "dlf_dragon_new_rank", rank, new global::haxe.lang.Null<int>(player_level, true), logData);
        }
        
        
        /// <summary>
        /// Logs a claw drop with st1 "clow", st2 "fall", the claw kind as the name and value 1.
        /// </summary>
        public virtual  void logClawDrop(string clawKind) {
            #line 159 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 160 "haxe/Tracker.hx"
            // The data here is a new empty Array rather than EMPTY_DATA, so this event's payload
            // is an empty list, not an empty object.
            global::haxe.root.globals.context.env.trackEvent("clow", "fall", default(string), clawKind, 1, new global::haxe.lang.Null<int>(player_level, true), new global::haxe.root.Array<object>(new object[]{}));
        }
        
        
        /// <summary>
        /// Logs a paid claw reward under "clow"/"pay". The payment id is the name and the reward
        /// amount, converted to int, is the value.
        /// </summary>
        public virtual  void logClawPay(string paymentId, double rewardValue) {
            #line 163 "haxe/Tracker.hx"
            // The C# cast truncates toward zero, so 12.9 becomes 12 and -1.5 becomes -1.
            int reward_value_int = ((int) (rewardValue) );
            #line 164 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 165 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("clow", "pay", default(string), paymentId, reward_value_int, new global::haxe.lang.Null<int>(player_level, true), new global::haxe.root.Array<object>(new object[]{}));
        }
        
        
        /// <summary>
        /// Logs a daily reward claim. It derives st3 from the reward's def_type and the name from
        /// def_name, renaming simple resources, and sends the reward's count as the value.
        /// </summary>
        public virtual  void logDailyReward(object reward, int step) {
            #line 168 "haxe/Tracker.hx"
            string reward_type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "def_type", 137185972, true));
            #line 169 "haxe/Tracker.hx"
            string def_name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "def_name", 69454405, true));
            #line 170 "haxe/Tracker.hx"
            // step is 0-based, but the label is 1-based: step 0 gives "step_1" and step 6 gives
            // "step_7".
            string st2 = global::haxe.lang.Runtime.concat("step_", global::haxe.lang.Runtime.toString(( step + 1 )));
            #line 171 "haxe/Tracker.hx"
            string logType = "";
            #line 173 "haxe/Tracker.hx"
            string selectedType = default(string);
            #line 173 "haxe/Tracker.hx"
            // Each known def_type sets logType and selectedType to the same label. Any other
            // def_type, including null, which becomes the empty string here, throws before an
            // event is sent.
            switch (( reward_type??"" )) {
                case "Amulet":
                {
                    #line 175 "haxe/Tracker.hx"
                    logType = "amulet";
                    #line 175 "haxe/Tracker.hx"
                    selectedType = logType;
                    break;
                }
                
                
                case "Armor":
                {
                    #line 178 "haxe/Tracker.hx"
                    logType = "armor";
                    #line 178 "haxe/Tracker.hx"
                    selectedType = logType;
                    break;
                }
                
                
                case "Decor":
                {
                    #line 181 "haxe/Tracker.hx"
                    logType = "decor";
                    #line 181 "haxe/Tracker.hx"
                    selectedType = logType;
                    break;
                }
                
                
                case "Egg":
                {
                    #line 184 "haxe/Tracker.hx"
                    // An "Egg" reward is reported with the label "dragon", not "egg".
                    logType = "dragon";
                    #line 184 "haxe/Tracker.hx"
                    selectedType = logType;
                    break;
                }
                
                
                case "Resource":
                {
                    #line 187 "haxe/Tracker.hx"
                    logType = "essence";
                    #line 187 "haxe/Tracker.hx"
                    selectedType = logType;
                    break;
                }
                
                
                case "SimpleResource":
                {
                    #line 189 "haxe/Tracker.hx"
                    // For simple resources the name is remapped as well, so both st3 and the name
                    // end up as the same display label.
                    string resource_name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "def_name", 69454405, true));
                    #line 189 "haxe/Tracker.hx"
                    // Example: def_name "xp" becomes "exp", so the event has st3 "exp" and name
                    // "exp". "game_balance" becomes "gold" and "real_balance" becomes "crystals".
                    switch (( resource_name??"" )) {
                        case "food":
                        {
                            #line 190 "haxe/Tracker.hx"
                            def_name = "food";
                            break;
                        }
                        
                        
                        case "game_balance":
                        {
                            #line 191 "haxe/Tracker.hx"
                            def_name = "gold";
                            break;
                        }
                        
                        
                        case "real_balance":
                        {
                            #line 192 "haxe/Tracker.hx"
                            def_name = "crystals";
                            break;
                        }
                        
                        
                        case "xp":
                        {
                            #line 193 "haxe/Tracker.hx"
                            def_name = "exp";
                            break;
                        }
                        
                        
                        default:
                        {
                            #line 189 "haxe/Tracker.hx"
                            // A simple resource with any other def_name throws, so no event is
                            // sent for it. The starter-pack path treats unknown resources
                            // differently and skips them without an error.
                            throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Не верный тип нарграды:", resource_name), default(string)));
                        }
                        
                    }
                    
                    #line 189 "haxe/Tracker.hx"
                    // Assigned only after the inner switch, so logType gets the renamed def_name.
                    logType = def_name;
                    #line 189 "haxe/Tracker.hx"
                    selectedType = logType;
                    break;
                }
                
                
                default:
                {
                    #line 196 "haxe/Tracker.hx"
                    // Throws for any def_type not listed, with the unrecognised type appended to
                    // the message.
                    throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Неверный тип нарграды:", reward_type), default(string)));
                }
                
            }
            
            #line 173 "haxe/Tracker.hx"
            // Both variables already hold the same label in every branch that gets here, so this
            // assignment leaves logType as it was.
            logType = selectedType;
            #line 198 "haxe/Tracker.hx"
            // The reward's count field becomes the event value; a count of 3 sends value 3.
            int count = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(reward, "count", 1248019663, true));
            #line 199 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 200 "haxe/Tracker.hx"
            // Sends ("daily_reward", step label, type label, name, count, level, empty Array).
            global::haxe.root.globals.context.env.trackEvent("daily_reward", st2, logType, def_name, count, new global::haxe.lang.Null<int>(player_level, true), new global::haxe.root.Array<object>(new object[]{}));
        }
        
        
        /// <summary>
        /// Reads the current guild's numeric type from the guild module and maps it through
        /// GetGuildType, so an unknown type throws here as well.
        /// </summary>
        public virtual  string getCurrentGuildType() {
            #line 204 "haxe/Tracker.hx"
            return global::mimevel.modules.Tracker.GetGuildType(global::haxe.root.globals.context.player.guild.currentGuildType());
        }
        
        
        /// <summary>
        /// Logs asking guild members for a resource. The resource id is the name, and the current
        /// guild level, rather than a count, is the value.
        /// </summary>
        public virtual  void logGuild_HelpRequest(string resourceId) {
            #line 209 "haxe/Tracker.hx"
            // The guild level is read from the current guild and used as the event value for every
            // guild event in this class.
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 210 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 212 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 212 "haxe/Tracker.hx"
            // Builds the one-field guild payload, the same shape getGuildData returns, with the
            // current guild's id. drop_data below is just another name for the same object.
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 217 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 218 "haxe/Tracker.hx"
            // st2 "requests" with st3 "ask" marks the request side; logGuild_HelpResponse uses
            // "gift" for the answer.
            global::haxe.root.globals.context.env.trackEvent("guild", "requests", "ask", resourceId, guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// The answering side of logGuild_HelpRequest. It takes the same current-guild lookups and
        /// the same payload, but uses st3 "gift".
        /// </summary>
        public virtual  void logGuild_HelpResponse(string resourceId) {
            #line 222 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 223 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 225 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 225 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 231 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 232 "haxe/Tracker.hx"
            // Differs from the help request event only in st3.
            global::haxe.root.globals.context.env.trackEvent("guild", "requests", "gift", resourceId, guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs sending a guild invitation. The invitee's ScreenName from args goes into st3, and
        /// the event name is "invite".
        /// </summary>
        public virtual  void logGuild_Invited(object args) {
            #line 235 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 236 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 238 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 238 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 243 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 244 "haxe/Tracker.hx"
            // The guild data comes from the current guild, not from args; only ScreenName is read
            // from args.
            global::haxe.root.globals.context.env.trackEvent("guild", "invite", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "ScreenName", 937886711, true)), "invite", guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs a player's answer to a guild invitation. All guild details come from
        /// args.StatisticsInfo rather than the current guild, since the player may not be in that
        /// guild yet.
        /// </summary>
        public virtual  void logGuild_InviteResponded(object args) {
            #line 246 "haxe/Tracker.hx"
            // The state is checked first, so an unknown State throws before any other field is
            // read.
            bool success = global::mimevel.modules.Tracker.GetResponseResult(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "State", 389604849, true)));
            #line 247 "haxe/Tracker.hx"
            // GuildLevel is read numerically and truncated to int to become the event value.
            int guild_level = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildLevel", 1056685809, true)) );
            #line 248 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 250 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildId", 217529422, true))}, new int[]{}, new double[]{});
            #line 255 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 256 "haxe/Tracker.hx"
            // The guild type also comes from StatisticsInfo; an unknown number throws from
            // GetGuildType.
            string guild_type = global::mimevel.modules.Tracker.GetGuildType(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildType", 768546285, true)) ));
            #line 257 "haxe/Tracker.hx"
            // Accepted answers send the name "accept" and rejected ones send "refusal", under st2
            // "invite" with st3 the guild type.
            global::haxe.root.globals.context.env.trackEvent("guild", "invite", guild_type, ( ( success ) ? ("accept") : ("refusal") ), guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs a request to join a guild, with level, id and type all taken from
        /// args.StatisticsInfo, as the target guild is not the player's current one.
        /// </summary>
        public virtual  void logGuild_EntryRequested(object args) {
            #line 259 "haxe/Tracker.hx"
            int guild_level = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildLevel", 1056685809, true)) );
            #line 260 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 262 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildId", 217529422, true))}, new int[]{}, new double[]{});
            #line 267 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 268 "haxe/Tracker.hx"
            string guild_type = global::mimevel.modules.Tracker.GetGuildType(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildType", 768546285, true)) ));
            #line 269 "haxe/Tracker.hx"
            // Uses st2 "invite_request" and the name "request". The answer to it is logged by
            // logGuild_EntryRequestResponded under the same st2.
            global::haxe.root.globals.context.env.trackEvent("guild", "invite_request", guild_type, "request", guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs the guild's answer to an entry request. The outcome comes from args.State, while
        /// level, id and type come from the current guild in the context.
        /// </summary>
        public virtual  void logGuild_EntryRequestResponded(object args) {
            #line 272 "haxe/Tracker.hx"
            bool success = global::mimevel.modules.Tracker.GetResponseResult(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "State", 389604849, true)));
            #line 273 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 274 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 276 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 276 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 281 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 282 "haxe/Tracker.hx"
            // Goes through getCurrentGuildType, so the type is that of the guild currently in the
            // context, not one named in args.
            string guild_type = this.getCurrentGuildType();
            #line 283 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("guild", "invite_request", guild_type, ( ( success ) ? ("accept") : ("refusal") ), guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs posting an announcement as a "guild"/"requests" event named "post", with st3 left
        /// null. The announcement argument is not read.
        /// </summary>
        public virtual  void logGuild_AnnouncementAdded(object announcement) {
            #line 286 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 287 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 289 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 289 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 294 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 295 "haxe/Tracker.hx"
            // Uses the same st2 as the help events but a null st3, which sets announcements apart
            // from asks and gifts.
            global::haxe.root.globals.context.env.trackEvent("guild", "requests", default(string), "post", guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs guild creation as ("guild", "new", type, "create"). All values come from the
        /// current guild in the context rather than args, so it gives useful data only once the new
        /// guild is current.
        /// </summary>
        public virtual  void logGuild_CreateGuild(object args) {
            #line 298 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 299 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 301 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 301 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 306 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 307 "haxe/Tracker.hx"
            // The guild type is read after the id. Both lookups are on the same current guild, and
            // an unknown type throws before the event is sent.
            string guild_type = this.getCurrentGuildType();
            #line 308 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("guild", "new", guild_type, "create", guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs a role change for the player. The role label from GetGuildRole becomes the event
        /// name under st2 "role".
        /// </summary>
        public virtual  void logGuild_RoleAssigned(string role) {
            #line 311 "haxe/Tracker.hx"
            // The role is mapped first, so an unknown role throws before any guild lookups or
            // events.
            string logType = global::mimevel.modules.Tracker.GetGuildRole(role);
            #line 312 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 313 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 315 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 315 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 320 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 321 "haxe/Tracker.hx"
            string guild_type = this.getCurrentGuildType();
            #line 322 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("guild", "role", guild_type, logType, guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs being removed from the guild as ("guild", "exit", type, "kick"). It reads the
        /// current guild, so it must run while that guild is still in the context.
        /// </summary>
        public virtual  void logGuild_GuildKick() {
            #line 325 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 326 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 328 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 328 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 333 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 334 "haxe/Tracker.hx"
            string guild_type = this.getCurrentGuildType();
            #line 335 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("guild", "exit", guild_type, "kick", guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Same as logGuild_GuildKick but with the name "self", for leaving on one's own.
        /// </summary>
        public virtual  void logGuild_GuildLeft() {
            #line 338 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 339 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 341 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 341 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 346 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 347 "haxe/Tracker.hx"
            string guild_type = this.getCurrentGuildType();
            #line 348 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("guild", "exit", guild_type, "self", guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        public virtual  void logGuild_GuildRemove() {
        }
        
        
        /// <summary>
        /// Logs joining a guild. The EntryWay string from args is the event name, so the way of
        /// entry appears as the name under st2 "enter".
        /// </summary>
        public virtual  void logGuild_GuildEnter(object args) {
            #line 354 "haxe/Tracker.hx"
            // EntryWay is passed through unchecked, so any string the caller provides becomes the
            // event name.
            string entry_way = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(args, "EntryWay", 505606141, true));
            #line 355 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 356 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 358 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 358 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 363 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 364 "haxe/Tracker.hx"
            string guild_type = this.getCurrentGuildType();
            #line 365 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("guild", "enter", guild_type, entry_way, guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs a change of guild type, with the previous type as st3 and the new type as the name.
        /// Example: old GuildType 0 and new GuildType 2 send st3 "open" and name "closed".
        /// </summary>
        public virtual  void logGuild_GuildChange(object oldGuild, object args) {
            #line 368 "haxe/Tracker.hx"
            // The old type is read as a number from oldGuild, while the new one is mapped at once
            // from args; either being unknown throws before the event.
            int oldGuildType = ((int) (global::haxe.lang.Runtime.getField_f(oldGuild, "GuildType", 768546285, true)) );
            #line 369 "haxe/Tracker.hx"
            string logType = global::mimevel.modules.Tracker.GetGuildType(((int) (global::haxe.lang.Runtime.getField_f(args, "GuildType", 768546285, true)) ));
            #line 370 "haxe/Tracker.hx"
            int guild_level = global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.player.guild.currentGuildLevel());
            #line 371 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 373 "haxe/Tracker.hx"
            string guild_id = global::haxe.root.globals.context.player.guild.currentGuildId();
            #line 373 "haxe/Tracker.hx"
            object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{guild_id}, new int[]{}, new double[]{});
            #line 378 "haxe/Tracker.hx"
            object drop_data = guild_id_data;
            #line 379 "haxe/Tracker.hx"
            string oldGuildTypeStr = global::mimevel.modules.Tracker.GetGuildType(oldGuildType);
            #line 380 "haxe/Tracker.hx"
            // The level and guild id come from the current context, not from oldGuild or args.
            global::haxe.root.globals.context.env.trackEvent("guild", "type", oldGuildTypeStr, logType, guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
        }
        
        
        /// <summary>
        /// Logs guild notifications received as private messages. The message's type string picks
        /// the event, and at most one event is sent per call, since the type can equal only one of
        /// the checked strings.
        /// </summary>
        public virtual  void logGuild_PrivateMessage(object args) {
            #line 383 "haxe/Tracker.hx"
            object message = global::haxe.lang.Runtime.getField(args, "Message", 1734499751, true);
            #line 384 "haxe/Tracker.hx"
            // MetaType_Impl_.Get gives the type name that the comparisons below test. Message
            // types not listed send nothing.
            string messageType = global::_MetaType.MetaType_Impl_.Get(message);
            #line 385 "haxe/Tracker.hx"
            // A kick notice is sent as the kick exit event with "_notification" added, using the
            // guild data carried in StatisticsInfo.
            if (string.Equals("KickedPrivateMessage", messageType)) {
                #line 386 "haxe/Tracker.hx"
                int guild_level = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildLevel", 1056685809, true)) );
                #line 387 "haxe/Tracker.hx"
                int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                #line 389 "haxe/Tracker.hx"
                object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildId", 217529422, true))}, new int[]{}, new double[]{});
                #line 394 "haxe/Tracker.hx"
                object drop_data = guild_id_data;
                #line 395 "haxe/Tracker.hx"
                string guild_type = global::mimevel.modules.Tracker.GetGuildType(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildType", 768546285, true)) ));
                #line 396 "haxe/Tracker.hx"
                // Runtime.concat joins the parts, so the name sent is "kick_notification".
                global::haxe.root.globals.context.env.trackEvent("guild", "exit", guild_type, global::haxe.lang.Runtime.concat("kick", "_notification"), guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
            }
            else {
                #line 398 "haxe/Tracker.hx"
                // A role-change notice sends the mapped role with "_notification" added; NewRole
                // "Mentor" sends "mentor_notification".
                if (string.Equals("RoleChangingPrivateMessage", messageType)) {
                    #line 399 "haxe/Tracker.hx"
                    // An unknown NewRole throws here before the event is sent.
                    string newRole = global::mimevel.modules.Tracker.GetGuildRole(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(message, "NewRole", 1221378006, true)));
                    #line 400 "haxe/Tracker.hx"
                    int guild_level = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildLevel", 1056685809, true)) );
                    #line 401 "haxe/Tracker.hx"
                    int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                    #line 403 "haxe/Tracker.hx"
                    object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildId", 217529422, true))}, new int[]{}, new double[]{});
                    #line 408 "haxe/Tracker.hx"
                    object drop_data = guild_id_data;
                    #line 409 "haxe/Tracker.hx"
                    string guild_type = global::mimevel.modules.Tracker.GetGuildType(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildType", 768546285, true)) ));
                    #line 410 "haxe/Tracker.hx"
                    global::haxe.root.globals.context.env.trackEvent("guild", "role", guild_type, global::haxe.lang.Runtime.concat(newRole, "_notification"), guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
                }
                else {
                    #line 412 "haxe/Tracker.hx"
                    // An entry-request answer is logged only when it is a refusal, and only as a
                    // notification.
                    if (string.Equals("EntryResponseMessage", messageType)) {
                        #line 413 "haxe/Tracker.hx"
                        // The state is nested in the message's EntryRequest. An unknown state
                        // throws.
                        bool success = global::mimevel.modules.Tracker.GetResponseResult(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(message, "EntryRequest", 1142402333, true), "State", 389604849, true)));
                        #line 414 "haxe/Tracker.hx"
                        if (success) {
                            #line 416 "haxe/Tracker.hx"
                            // An accepted entry response ends the method without sending anything;
                            // the InvitationRequestMessage check below is not reached.
                            return;
                        }
                        
                        #line 418 "haxe/Tracker.hx"
                        int guild_level = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildLevel", 1056685809, true)) );
                        #line 419 "haxe/Tracker.hx"
                        int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                        #line 421 "haxe/Tracker.hx"
                        object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildId", 217529422, true))}, new int[]{}, new double[]{});
                        #line 426 "haxe/Tracker.hx"
                        object drop_data = guild_id_data;
                        #line 427 "haxe/Tracker.hx"
                        string guild_type = global::mimevel.modules.Tracker.GetGuildType(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildType", 768546285, true)) ));
                        #line 428 "haxe/Tracker.hx"
                        global::haxe.root.globals.context.env.trackEvent("guild", "invite_request", guild_type, global::haxe.lang.Runtime.concat("refusal", "_notification"), guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
                    }
                }
                
            }
            
            #line 431 "haxe/Tracker.hx"
            // Checked outside the chain above, but a message that matched one of those types
            // cannot also match this string, so it adds a fourth case rather than a second event.
            if (string.Equals("InvitationRequestMessage", messageType)) {
                #line 433 "haxe/Tracker.hx"
                int guild_level = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildLevel", 1056685809, true)) );
                #line 434 "haxe/Tracker.hx"
                int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                #line 436 "haxe/Tracker.hx"
                object guild_id_data = new global::haxe.lang.DynamicObject(new int[]{((int) (1908179495) )}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildId", 217529422, true))}, new int[]{}, new double[]{});
                #line 441 "haxe/Tracker.hx"
                object drop_data = guild_id_data;
                #line 442 "haxe/Tracker.hx"
                string guild_type = global::mimevel.modules.Tracker.GetGuildType(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(args, "StatisticsInfo", 518036817, true), "GuildType", 768546285, true)) ));
                #line 443 "haxe/Tracker.hx"
                // Sends ("guild", "invite", type, "invite_notification") with the guild data from
                // StatisticsInfo.
                global::haxe.root.globals.context.env.trackEvent("guild", "invite", guild_type, global::haxe.lang.Runtime.concat("invite", "_notification"), guild_level, new global::haxe.lang.Null<int>(player_level, true), drop_data);
            }
            
        }
        
        
        /// <summary>
        /// Logs buying a book and, if a spend is logged, also logs receiving it. Gold is checked
        /// first, so a cost with positive amounts of both currencies logs only the gold spend.
        /// </summary>
        public virtual  void logLibrary_BoughtBook(string bookType, object cost, object dragonInfo) {
            #line 451 "haxe/Tracker.hx"
            // hasField is tested before reading, so a cost without game_balance is never read for
            // that field. A zero or negative amount falls through to the crystals check.
            if (( global::haxe.root.Reflect.hasField(cost, "game_balance") && ( global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(cost, "game_balance", 1048915087, true), 0) > 0 ) )) {
                #line 455 "haxe/Tracker.hx"
                int valueInt = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cost, "game_balance", 1048915087, true));
                #line 456 "haxe/Tracker.hx"
                int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                #line 458 "haxe/Tracker.hx"
                global::haxe.root.globals.context.env.trackEvent("spend_gold", "buy_object", "book", bookType, valueInt, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
                #line 460 "haxe/Tracker.hx"
                // Called only after the spend event, so receive_book follows spend_gold, with
                // "gold" recorded as the source.
                this.logLibrary_ReceiveBook(bookType, "gold");
            }
            else {
                #line 462 "haxe/Tracker.hx"
                // Reached only when no positive gold amount exists. If crystals are also absent or
                // not positive, nothing at all is logged, including no receive_book event.
                if (( global::haxe.root.Reflect.hasField(cost, "real_balance") && ( global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(cost, "real_balance", 1448398843, true), 0) > 0 ) )) {
                    #line 466 "haxe/Tracker.hx"
                    int valueInt = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cost, "real_balance", 1448398843, true));
                    #line 467 "haxe/Tracker.hx"
                    int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                    #line 469 "haxe/Tracker.hx"
                    global::haxe.root.globals.context.env.trackEvent("spend_crystals", "buy_object", "book", bookType, valueInt, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
                    #line 471 "haxe/Tracker.hx"
                    // The crystal branch passes "crystals" as the source.
                    this.logLibrary_ReceiveBook(bookType, "crystals");
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Logs receiving a book with value 1. The caller's st2 names the source (for example
        /// "gold" or "crystals" from logLibrary_BoughtBook) and the book type is the name.
        /// </summary>
        public virtual  void logLibrary_ReceiveBook(string bookType, string st2) {
            #line 474 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 475 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("receive_book", st2, default(string), bookType, 1, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Logs paying to try a dragon upgrade. The currency picks st1, the outcome picks st3, and
        /// the current level as a string is the name. The dragonInfo object passed in is sent as
        /// the data.
        /// </summary>
        public virtual  void logLibrary_RollUpgrade(object cost, bool success, int currentLevel, object dragonInfo) {
            #line 483 "haxe/Tracker.hx"
            if (( global::haxe.root.Reflect.hasField(cost, "game_balance") && ( global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(cost, "game_balance", 1048915087, true), 0) > 0 ) )) {
                #line 487 "haxe/Tracker.hx"
                // Std.string turns the level into the event name, so level 3 sends "3".
                string st3 = global::haxe.root.Std.@string(currentLevel);
                #line 488 "haxe/Tracker.hx"
                int valueInt = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cost, "game_balance", 1048915087, true));
                #line 489 "haxe/Tracker.hx"
                int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                #line 491 "haxe/Tracker.hx"
                // The success flag changes only st3 between "success" and "failure"; the value is
                // still the gold spent.
                if (success) {
                    #line 492 "haxe/Tracker.hx"
                    global::haxe.root.globals.context.env.trackEvent("spend_gold", "improve_dragon", "success", st3, valueInt, new global::haxe.lang.Null<int>(player_level, true), dragonInfo);
                }
                else {
                    #line 494 "haxe/Tracker.hx"
                    global::haxe.root.globals.context.env.trackEvent("spend_gold", "improve_dragon", "failure", st3, valueInt, new global::haxe.lang.Null<int>(player_level, true), dragonInfo);
                }
                
            }
            else {
                #line 495 "haxe/Tracker.hx"
                // The same check-then-read guard as the gold branch. A cost with neither currency
                // positive logs nothing.
                if (( global::haxe.root.Reflect.hasField(cost, "real_balance") && ( global::haxe.lang.Runtime.compare(global::haxe.lang.Runtime.getField(cost, "real_balance", 1448398843, true), 0) > 0 ) )) {
                    #line 499 "haxe/Tracker.hx"
                    string st3 = global::haxe.root.Std.@string(currentLevel);
                    #line 500 "haxe/Tracker.hx"
                    int valueInt = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(cost, "real_balance", 1448398843, true));
                    #line 501 "haxe/Tracker.hx"
                    int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                    #line 503 "haxe/Tracker.hx"
                    if (success) {
                        #line 504 "haxe/Tracker.hx"
                        global::haxe.root.globals.context.env.trackEvent("spend_crystals", "improve_dragon", "success", st3, valueInt, new global::haxe.lang.Null<int>(player_level, true), dragonInfo);
                    }
                    else {
                        #line 506 "haxe/Tracker.hx"
                        global::haxe.root.globals.context.env.trackEvent("spend_crystals", "improve_dragon", "failure", st3, valueInt, new global::haxe.lang.Null<int>(player_level, true), dragonInfo);
                    }
                    
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Sends gained wisdom points as the value, with the book type as the name and both middle
        /// categories null.
        /// </summary>
        public virtual  void logLibrary_ReceiveWisdomPoints(string bookType, int value) {
            #line 508 "haxe/Tracker.hx"
            int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
            #line 509 "haxe/Tracker.hx"
            global::haxe.root.globals.context.env.trackEvent("wisdom_points", default(string), default(string), bookType, value, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
        }
        
        
        /// <summary>
        /// Walks every element of a starter pack definition and sends one event per armor or egg
        /// reward. Simple resources are handed to logStarterPack_LogSimpleResource.
        /// </summary>
        public virtual  void logStarterPack_ReceiveStarterPack(object def) {
            #line 513 "haxe/Tracker.hx"
            {
                #line 513 "haxe/Tracker.hx"
                int index = 0;
                #line 514 "haxe/Tracker.hx"
                // def.elements is cast into an object array, and the loop visits the elements in
                // their stored order.
                global::haxe.root.Array<object> elements = ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(def, "elements", 63190583, true))))) );
                #line 513 "haxe/Tracker.hx"
                while (( index < elements.length )) {
                    #line 514 "haxe/Tracker.hx"
                    object element = elements[index];
					
					#line 513 "haxe/Tracker.hx"
                    ++index;
                    #line 515 "haxe/Tracker.hx"
                    {
                        #line 517 "haxe/Tracker.hx"
                        string element_type = ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(element, "reward", 186260335, true), "type", 1292432058, true)));
                        #line 517 "haxe/Tracker.hx"
                        // The switch is on the reward's type field. A null type becomes the empty
                        // string and ends up in the throwing default.
                        switch (( element_type??"" )) {
                            case "Armor":
                            {
                                #line 523 "haxe/Tracker.hx"
                                string reward_type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(element, "reward", 186260335, true), "def_name", 69454405, true));
                                #line 524 "haxe/Tracker.hx"
                                int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                                #line 525 "haxe/Tracker.hx"
                                // Armor is sent as ("armors", "receive", "starter_pack", def_name,
                                // 1).
                                global::haxe.root.globals.context.env.trackEvent("armors", "receive", "starter_pack", reward_type, 1, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
                                #line 526 "haxe/Tracker.hx"
                                break;
                            }
                            
                            
                            case "Egg":
                            {
                                #line 533 "haxe/Tracker.hx"
                                string reward_type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(element, "reward", 186260335, true), "def_name", 69454405, true));
                                #line 534 "haxe/Tracker.hx"
                                int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                                #line 535 "haxe/Tracker.hx"
                                // Eggs use a different layout: st1 "get_egg", st2 "starter_pack",
                                // a null st3, and the egg's def_name as the name.
                                global::haxe.root.globals.context.env.trackEvent("get_egg", "starter_pack", default(string), reward_type, 1, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
                                #line 536 "haxe/Tracker.hx"
                                break;
                            }
                            
                            
                            case "SimpleResource":
                            {
                                #line 548 "haxe/Tracker.hx"
                                // Passes only the reward object, not the whole element, to the
                                // helper.
                                this.logStarterPack_LogSimpleResource(global::haxe.lang.Runtime.getField(element, "reward", 186260335, true));
                                #line 549 "haxe/Tracker.hx"
                                break;
                            }
                            
                            
                            default:
                            {
                                #line 551 "haxe/Tracker.hx"
                                // An unknown reward type throws and stops the loop. Events already
                                // sent for earlier elements are kept, and later elements are not
                                // logged.
                                throw global::haxe.lang.HaxeException.wrap(new global::haxe.root.Error(global::haxe.lang.Runtime.concat("Не верный тип нарграды:", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(element, "reward", 186260335, true), "type", 1292432058, true)) ), default(string)));
                            }
                            
                        }
                        
                    }
                    
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Logs one starter-pack simple resource. The resource's def_name picks a receive_*
        /// category and its count becomes the value.
        /// </summary>
        public virtual  void logStarterPack_LogSimpleResource(object reward) {
            #line 555 "haxe/Tracker.hx"
            string resource_name = ( global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(reward, "def_name", 69454405, true)) );
            #line 555 "haxe/Tracker.hx"
            // Example: def_name "game_balance" with count 500 sends ("receive_gold",
            // "starter_pack", null, "starter_pack", 500).
            switch (( resource_name??"" )) {
                case "food":
                {
                    #line 557 "haxe/Tracker.hx"
                    int value = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(reward, "count", 1248019663, true));
                    #line 558 "haxe/Tracker.hx"
                    int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                    #line 559 "haxe/Tracker.hx"
                    // Each branch uses "starter_pack" as both st2 and the name; only st1 and the
                    // value differ between resources.
                    global::haxe.root.globals.context.env.trackEvent("receive_food", "starter_pack", default(string), "starter_pack", value, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
                    #line 560 "haxe/Tracker.hx"
                    break;
                }
                
                
                case "game_balance":
                {
                    #line 566 "haxe/Tracker.hx"
                    int value = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(reward, "count", 1248019663, true));
                    #line 567 "haxe/Tracker.hx"
                    int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                    #line 568 "haxe/Tracker.hx"
                    global::haxe.root.globals.context.env.trackEvent("receive_gold", "starter_pack", default(string), "starter_pack", value, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
                    #line 569 "haxe/Tracker.hx"
                    break;
                }
                
                
                case "real_balance":
                {
                    #line 575 "haxe/Tracker.hx"
                    int value = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(reward, "count", 1248019663, true));
                    #line 576 "haxe/Tracker.hx"
                    int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                    #line 577 "haxe/Tracker.hx"
                    global::haxe.root.globals.context.env.trackEvent("receive_crystals", "starter_pack", default(string), "starter_pack", value, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
                    #line 578 "haxe/Tracker.hx"
                    break;
                }
                
                
                case "xp":
                {
                    #line 584 "haxe/Tracker.hx"
                    int value = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(reward, "count", 1248019663, true));
                    #line 585 "haxe/Tracker.hx"
                    int player_level = ( ( global::haxe.root.globals.context.storage.has_property("player.level") ) ? (global::haxe.lang.Runtime.toInt(global::haxe.root.globals.context.storage.getProperty("player.level", true))) : (0) );
                    #line 586 "haxe/Tracker.hx"
                    global::haxe.root.globals.context.env.trackEvent("receive_exp", "starter_pack", default(string), "starter_pack", value, new global::haxe.lang.Null<int>(player_level, true), this.EMPTY_DATA);
                    #line 587 "haxe/Tracker.hx"
                    break;
                }
                
                
                default:
                {
                    #line 589 "haxe/Tracker.hx"
                    // Unknown resource names are skipped silently, unlike logDailyReward, which
                    // throws for them.
                    break;
                }
                
            }
            
        }
        
        
        /// <summary>
        /// Numeric write path used by the runtime's dynamic field assignment. Only EMPTY_DATA is
        /// handled here; every other hash goes to the base class.
        /// </summary>
        public override   double __hx_setField_f(string field, int hash, double value, bool handleProperties) {
            #line 28 "haxe/Tracker.hx"
            switch (hash) {
                case 1098243196:
                {
                    #line 28 "haxe/Tracker.hx"
                    // The double is boxed into EMPTY_DATA, so after a numeric write the events
                    // that pass EMPTY_DATA send that boxed number instead of an empty object.
                    this.EMPTY_DATA = ((object) (value) );
                    #line 28 "haxe/Tracker.hx"
                    return value;
                }
                
                
                default:
                {
                    #line 28 "haxe/Tracker.hx"
                    return base.__hx_setField_f(field, hash, value, handleProperties);
                }
                
            }
            #line 28 "haxe/Tracker.hx"
        }
        
        
        /// <summary>
        /// Object write path for dynamic assignment. It replaces EMPTY_DATA for this instance and
        /// passes every other field to the base.
        /// </summary>
        public override   object __hx_setField(string field, int hash, object value, bool handleProperties) {
            #line 28 "haxe/Tracker.hx"
            switch (hash) {
                case 1098243196:
                {
                    #line 28 "haxe/Tracker.hx"
                    this.EMPTY_DATA = value;
                    #line 28 "haxe/Tracker.hx"
                    return value;
                }
                
                
                default:
                {
                    #line 28 "haxe/Tracker.hx"
                    return base.__hx_setField(field, hash, value, handleProperties);
                }
                
            }
            #line 28 "haxe/Tracker.hx"
        }
        
        
        /// <summary>
        /// Dynamic read path. Each method's hash returns a Closure bound to this instance, and
        /// EMPTY_DATA's hash returns its value. The hash in each case equals the one given to its
        /// Closure and to the matching case in __hx_invokeField, so adding or renaming a method
        /// needs cases in both places.
        /// </summary>
        public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
            #line 28 "haxe/Tracker.hx"
            switch (hash) {
                case 1435717129:
                {
                    #line 554 "haxe/Tracker.hx"
                    // Reading a method as a field yields a callable bound to this object rather
                    // than calling it; no event is sent until the closure is invoked.
                    return new global::haxe.lang.Closure(this, "logStarterPack_LogSimpleResource", 1435717129);
                }
                
                
                case 625770432:
                {
                    #line 512 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logStarterPack_ReceiveStarterPack", 625770432);
                }
                
                
                case 1267126207:
                {
                    #line 507 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logLibrary_ReceiveWisdomPoints", 1267126207);
                }
                
                
                case 1714817495:
                {
                    #line 482 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logLibrary_RollUpgrade", 1714817495);
                }
                
                
                case 1204043492:
                {
                    #line 473 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logLibrary_ReceiveBook", 1204043492);
                }
                
                
                case 1415949244:
                {
                    #line 450 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logLibrary_BoughtBook", 1415949244);
                }
                
                
                case 1947385364:
                {
                    #line 382 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_PrivateMessage", 1947385364);
                }
                
                
                case 1978986099:
                {
                    #line 367 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_GuildChange", 1978986099);
                }
                
                
                case 621404533:
                {
                    #line 353 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_GuildEnter", 621404533);
                }
                
                
                case 1124792647:
                {
                    #line 350 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_GuildRemove", 1124792647);
                }
                
                
                case 754060874:
                {
                    #line 337 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_GuildLeft", 754060874);
                }
                
                
                case 743169545:
                {
                    #line 324 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_GuildKick", 743169545);
                }
                
                
                case 21727476:
                {
                    #line 310 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_RoleAssigned", 21727476);
                }
                
                
                case 790648839:
                {
                    #line 297 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_CreateGuild", 790648839);
                }
                
                
                case 535648617:
                {
                    #line 285 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_AnnouncementAdded", 535648617);
                }
                
                
                case 1134166823:
                {
                    #line 271 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_EntryRequestResponded", 1134166823);
                }
                
                
                case 24529324:
                {
                    #line 258 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_EntryRequested", 24529324);
                }
                
                
                case 30745819:
                {
                    #line 245 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_InviteResponded", 30745819);
                }
                
                
                case 43697515:
                {
                    #line 234 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_Invited", 43697515);
                }
                
                
                case 180713842:
                {
                    #line 221 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_HelpResponse", 180713842);
                }
                
                
                case 926317950:
                {
                    #line 208 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logGuild_HelpRequest", 926317950);
                }
                
                
                case 961745738:
                {
                    #line 203 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "getCurrentGuildType", 961745738);
                }
                
                
                case 2022081028:
                {
                    #line 167 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logDailyReward", 2022081028);
                }
                
                
                case 1389347493:
                {
                    #line 162 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logClawPay", 1389347493);
                }
                
                
                case 454614098:
                {
                    #line 158 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logClawDrop", 454614098);
                }
                
                
                case 1222697269:
                {
                    #line 152 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logDragonNewRank", 1222697269);
                }
                
                
                case 616991139:
                {
                    #line 148 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logTeamPowerLeagueChange", 616991139);
                }
                
                
                case 889508412:
                {
                    #line 144 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logDragonsTeamPowerChange", 889508412);
                }
                
                
                case 1673238819:
                {
                    #line 121 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logLeagueChange", 1673238819);
                }
                
                
                case 1035356337:
                {
                    #line 117 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logLeagueNewStage", 1035356337);
                }
                
                
                case 1163292789:
                {
                    #line 113 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logStrikeInFight", 1163292789);
                }
                
                
                case 1574370159:
                {
                    #line 109 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logOneShotDefeat", 1574370159);
                }
                
                
                case 1258710466:
                {
                    #line 105 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logDragonToken", 1258710466);
                }
                
                
                case 1548684193:
                {
                    #line 101 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logEgg", 1548684193);
                }
                
                
                case 160600434:
                {
                    #line 93 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "logResource", 160600434);
                }
                
                
                case 46548808:
                {
                    #line 85 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "simpleLogEvent", 46548808);
                }
                
                
                case 2129414910:
                {
                    #line 81 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "getGuildDataOf", 2129414910);
                }
                
                
                case 279787015:
                {
                    #line 79 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "getGuildData", 279787015);
                }
                
                
                case 616371975:
                {
                    #line 77 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "getGuildLevel", 616371975);
                }
                
                
                case 14683501:
                {
                    #line 70 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "getPlayerLevel", 14683501);
                }
                
                
                case 5395588:
                {
                    #line 69 "haxe/Tracker.hx"
                    return new global::haxe.lang.Closure(this, "log", 5395588);
                }
                
                
                case 1098243196:
                {
                    #line 28 "haxe/Tracker.hx"
                    // The only case that returns data instead of a Closure, since EMPTY_DATA is
                    // the only instance data field.
                    return this.EMPTY_DATA;
                }
                
                
                default:
                {
                    #line 28 "haxe/Tracker.hx"
                    // Hashes not listed, such as inherited members, are resolved by HxObject.
                    return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
                }
                
            }
            #line 28 "haxe/Tracker.hx"
        }
        
        
        public override   double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties) {
            #line 28 "haxe/Tracker.hx"
            switch (hash) {
                case 1098243196:
                {
                    #line 28 "haxe/Tracker.hx"
                    // The counterpart of __hx_setField_f: a number stored there is read back as a
                    // double here.
                    return global::haxe.lang.Runtime.toDouble(this.EMPTY_DATA);
                }
                
                
                default:
                {
                    #line 28 "haxe/Tracker.hx"
                    return base.__hx_getField_f(field, hash, throwErrors, handleProperties);
                }
                
            }
            #line 28 "haxe/Tracker.hx"
        }
        
        
        /// <summary>
        /// Dynamic call path. It matches the method hash, converts each dynargs entry to the
        /// parameter type by position and calls the typed method.
        /// </summary>
        public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
            #line 28 "haxe/Tracker.hx"
            switch (hash) {
                case 1435717129:
                {
                    #line 554 "haxe/Tracker.hx"
                    this.logStarterPack_LogSimpleResource(dynargs[0]);
                    #line 554 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 625770432:
                {
                    #line 512 "haxe/Tracker.hx"
                    this.logStarterPack_ReceiveStarterPack(dynargs[0]);
                    #line 512 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1267126207:
                {
                    #line 507 "haxe/Tracker.hx"
                    this.logLibrary_ReceiveWisdomPoints(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
                    #line 507 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1714817495:
                {
                    #line 482 "haxe/Tracker.hx"
                    // Arguments are converted by position: cost and dragonInfo stay untyped, the
                    // second entry becomes a bool and the third an int.
                    this.logLibrary_RollUpgrade(dynargs[0], global::haxe.lang.Runtime.toBool(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), dynargs[3]);
                    #line 482 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1204043492:
                {
                    #line 473 "haxe/Tracker.hx"
                    this.logLibrary_ReceiveBook(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]));
                    #line 473 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1415949244:
                {
                    #line 450 "haxe/Tracker.hx"
                    this.logLibrary_BoughtBook(global::haxe.lang.Runtime.toString(dynargs[0]), dynargs[1], dynargs[2]);
                    #line 450 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1947385364:
                {
                    #line 382 "haxe/Tracker.hx"
                    this.logGuild_PrivateMessage(dynargs[0]);
                    #line 382 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1978986099:
                {
                    #line 367 "haxe/Tracker.hx"
                    this.logGuild_GuildChange(dynargs[0], dynargs[1]);
                    #line 367 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 621404533:
                {
                    #line 353 "haxe/Tracker.hx"
                    this.logGuild_GuildEnter(dynargs[0]);
                    #line 353 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1124792647:
                {
                    #line 350 "haxe/Tracker.hx"
                    this.logGuild_GuildRemove();
                    #line 350 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 754060874:
                {
                    #line 337 "haxe/Tracker.hx"
                    this.logGuild_GuildLeft();
                    #line 337 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 743169545:
                {
                    #line 324 "haxe/Tracker.hx"
                    this.logGuild_GuildKick();
                    #line 324 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 21727476:
                {
                    #line 310 "haxe/Tracker.hx"
                    this.logGuild_RoleAssigned(global::haxe.lang.Runtime.toString(dynargs[0]));
                    #line 310 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 790648839:
                {
                    #line 297 "haxe/Tracker.hx"
                    this.logGuild_CreateGuild(dynargs[0]);
                    #line 297 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 535648617:
                {
                    #line 285 "haxe/Tracker.hx"
                    this.logGuild_AnnouncementAdded(dynargs[0]);
                    #line 285 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1134166823:
                {
                    #line 271 "haxe/Tracker.hx"
                    this.logGuild_EntryRequestResponded(dynargs[0]);
                    #line 271 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 24529324:
                {
                    #line 258 "haxe/Tracker.hx"
                    this.logGuild_EntryRequested(dynargs[0]);
                    #line 258 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 30745819:
                {
                    #line 245 "haxe/Tracker.hx"
                    this.logGuild_InviteResponded(dynargs[0]);
                    #line 245 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 43697515:
                {
                    #line 234 "haxe/Tracker.hx"
                    this.logGuild_Invited(dynargs[0]);
                    #line 234 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 180713842:
                {
                    #line 221 "haxe/Tracker.hx"
                    this.logGuild_HelpResponse(global::haxe.lang.Runtime.toString(dynargs[0]));
                    #line 221 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 926317950:
                {
                    #line 208 "haxe/Tracker.hx"
                    this.logGuild_HelpRequest(global::haxe.lang.Runtime.toString(dynargs[0]));
                    #line 208 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 961745738:
                {
                    #line 203 "haxe/Tracker.hx"
                    // Methods with a result return it directly; void methods break out and fall
                    // through to the null at the end.
                    return this.getCurrentGuildType();
                }
                
                
                case 2022081028:
                {
                    #line 167 "haxe/Tracker.hx"
                    this.logDailyReward(dynargs[0], global::haxe.lang.Runtime.toInt(dynargs[1]));
                    #line 167 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1389347493:
                {
                    #line 162 "haxe/Tracker.hx"
                    this.logClawPay(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
                    #line 162 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 454614098:
                {
                    #line 158 "haxe/Tracker.hx"
                    this.logClawDrop(global::haxe.lang.Runtime.toString(dynargs[0]));
                    #line 158 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1222697269:
                {
                    #line 152 "haxe/Tracker.hx"
                    this.logDragonNewRank(global::haxe.lang.Runtime.toInt(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]));
                    #line 152 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 616991139:
                {
                    #line 148 "haxe/Tracker.hx"
                    this.logTeamPowerLeagueChange(global::haxe.lang.Runtime.toInt(dynargs[0]));
                    #line 148 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 889508412:
                {
                    #line 144 "haxe/Tracker.hx"
                    this.logDragonsTeamPowerChange(global::haxe.lang.Runtime.toInt(dynargs[0]));
                    #line 144 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1673238819:
                {
                    #line 121 "haxe/Tracker.hx"
                    this.logLeagueChange();
                    #line 121 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1035356337:
                {
                    #line 117 "haxe/Tracker.hx"
                    this.logLeagueNewStage(global::haxe.lang.Runtime.toInt(dynargs[0]));
                    #line 117 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1163292789:
                {
                    #line 113 "haxe/Tracker.hx"
                    this.logStrikeInFight(global::haxe.lang.Runtime.toInt(dynargs[0]));
                    #line 113 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1574370159:
                {
                    #line 109 "haxe/Tracker.hx"
                    this.logOneShotDefeat();
                    #line 109 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1258710466:
                {
                    #line 105 "haxe/Tracker.hx"
                    this.logDragonToken(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toString(dynargs[1]), global::haxe.lang.Runtime.toString(dynargs[2]));
                    #line 105 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 1548684193:
                {
                    #line 101 "haxe/Tracker.hx"
                    this.logEgg(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toBool(dynargs[1]));
                    #line 101 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 160600434:
                {
                    #line 93 "haxe/Tracker.hx"
                    // The third argument is cast to an Array and then to Array<object>, the
                    // reasons type that logResource expects.
                    this.logResource(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (dynargs[2])))) ));
                    #line 93 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 46548808:
                {
                    #line 85 "haxe/Tracker.hx"
                    this.simpleLogEvent(global::haxe.lang.Runtime.toInt(dynargs[0]), ((global::haxe.root.Array<object>) (global::haxe.root.Array<object>.__hx_cast<object>(((global::haxe.root.Array) (dynargs[1])))) ));
                    #line 85 "haxe/Tracker.hx"
                    break;
                }
                
                
                case 2129414910:
                {
                    #line 81 "haxe/Tracker.hx"
                    return this.getGuildDataOf(global::haxe.lang.Runtime.toString(dynargs[0]));
                }
                
                
                case 279787015:
                {
                    #line 79 "haxe/Tracker.hx"
                    return this.getGuildData();
                }
                
                
                case 616371975:
                {
                    #line 77 "haxe/Tracker.hx"
                    return this.getGuildLevel();
                }
                
                
                case 14683501:
                {
                    #line 70 "haxe/Tracker.hx"
                    return this.getPlayerLevel();
                }
                
                
                case 5395588:
                {
                    #line 69 "haxe/Tracker.hx"
                    // Indices 0 to 6 follow log's own parameter order (name, value, level, data,
                    // st1, st2, st3), not trackEvent's order.
                    this.log(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toInt(dynargs[1]), global::haxe.lang.Runtime.toInt(dynargs[2]), dynargs[3], global::haxe.lang.Runtime.toString(dynargs[4]), global::haxe.lang.Runtime.toString(dynargs[5]), global::haxe.lang.Runtime.toString(dynargs[6]));
                    #line 69 "haxe/Tracker.hx"
                    break;
                }
                
                
                default:
                {
                    #line 28 "haxe/Tracker.hx"
                    // Unknown hashes are passed to HxObject, so inherited members stay reachable
                    // dynamically.
                    return base.__hx_invokeField(field, hash, dynargs);
                }
                
            }
            #line 28 "haxe/Tracker.hx"
            // Reached only after a void method's case breaks, so a dynamic call to any of those
            // methods returns null.
            return default(object);
        }
        
        
        /// <summary>
        /// Lists the instance fields for reflection. EMPTY_DATA is the only field this class adds;
        /// methods are not listed.
        /// </summary>
        public override   void __hx_getFields(global::haxe.root.Array<object> baseArr) {
            #line 28 "haxe/Tracker.hx"
            // EMPTY_DATA is pushed before the base call, so it comes ahead of the inherited field
            // names in the array.
            baseArr.push("EMPTY_DATA");
            #line 28 "haxe/Tracker.hx"
            base.__hx_getFields(baseArr);
        }
    }
}
