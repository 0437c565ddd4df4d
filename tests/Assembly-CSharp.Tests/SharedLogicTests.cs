/*
 * Runs commands and modules of the shared game logic directly through the Logic helper. Each test
 * builds a Logic from definitions and a saved state. It then either executes a named command with
 * JSON arguments or calls a module on globals.context, and reads storage paths back. All of this
 * works on the one static globals.context, and each test relies on its new Logic replacing the
 * state left by the test before. Commands report failure in the error field of their result, while
 * module calls such as buyBook throw a HaxeException.
 */
using haxe.root;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class SharedLogicTests
    {
        /// <summary>
        /// Definitions with three feeds per level, and a state fragment with fire dragon 7 and no
        /// feeds. Several tests splice these into their definitions and states.
        /// </summary>
        private const string DragonDefs = "common_data:{dragons:{feeds_per_level:3}}";
        private const string Dragon7 = "dragons:{'7':{item_id:7, type_id:'fire_dragon', feed_counter:0}}";

        /// <summary>
        /// A tree obstacle, item 12, whose clean_dragons list has one slot. Its second state lasts
        /// 60, and clean_obstacle_dragon copies that into the item's state as duration with
        /// state_id 1. The state also holds idle dragon 7.
        /// </summary>
        private static Logic Obstacle()
        {
            return new Logic("{map_items:{tree:{clean_dragons:{dragons:[{}]}, states:[{}, {duration:60}]}, fire_dragon:{}}}",
                "{map:{items:{'12':{item_id:12, type_id:'tree'}}, " + Dragon7 + "}}");
        }

        /// <summary>
        /// Command results are dynamic Haxe objects, so the error is read by field name. It is null
        /// when the command succeeds.
        /// </summary>
        private static Error ErrorOf(object result)
        {
            return (Error)Reflect.field(result, "error");
        }

        [Fact]
        public void CleanObstacleDragonSendsTheDragonToTheObstacle()
        {
            Logic logic = Obstacle();
            object result = logic.Execute("clean_obstacle_dragon", "{item_id:12, id_1:7, time:1000}");
            Assert.Null(ErrorOf(result));
            // The time 1000 from the arguments becomes the activity's start time. The tree lists
            // dragon 7 in dragons_id, and its state takes duration 60 from states[1].
            Logic.AssertJson("{type:'obstacle', location_id:12, start_time:1000}", Logic.Read("map.dragons.7.activity"));
            Logic.AssertJson("[7]", Logic.Read("map.items.12.dragons_id"));
            Logic.AssertJson("{start_time:1000, duration:60, state_id:1}", Logic.Read("map.items.12.state"));
        }

        [Fact]
        public void CleanObstacleDragonRefusesItemZero()
        {
            Logic logic = Obstacle();
            // Argument validation rejects item_id 0 before any change is made, so dragon 7 keeps
            // no activity.
            Error error = ErrorOf(logic.Execute("clean_obstacle_dragon", "{item_id:0, id_1:7, time:1000}"));
            Assert.Equal("args.item_id: Значение должно быть больше 0", error.message);
            Assert.Null(Logic.Read("map.dragons.7.activity"));
        }

        [Fact]
        public void FeedDragonCountsOneFeed()
        {
            Logic logic = new Logic("{" + DragonDefs + "}", "{map:{" + Dragon7 + "}}");
            Assert.Null(ErrorOf(logic.Execute("feed_dragon", "{item_id:7, time:1000}")));
            Logic.AssertJson("1", Logic.Read("map.dragons.7.feed_counter"));
        }

        [Fact]
        public void CleanObstacleDragonRefusesABusyDragon()
        {
            Logic logic = Obstacle();
            // Writing an activity by hand marks dragon 7 as busy. The command then fails and the
            // tree never gets a dragons_id list.
            globals.context.storage.set_property("map.dragons.7.activity", Logic.Args("{type:'breeding', location_id:3}"));
            Error error = ErrorOf(logic.Execute("clean_obstacle_dragon", "{item_id:12, id_1:7, time:1000}"));
            Assert.Equal("Дракон уже занят [7]", error.message);
            Assert.Null(Logic.Read("map.items.12.dragons_id"));
        }

        [Fact]
        public void FeedDragonRefusesAFractionalId()
        {
            Logic logic = new Logic("{" + DragonDefs + "}", "{map:{" + Dragon7 + "}}");
            // 7.5 fails the integer check, so the feed counter stays at 0.
            Assert.Equal("args.item_id: Значение должно быть целым", ErrorOf(logic.Execute("feed_dragon", "{item_id:7.5, time:1000}")).message);
            Logic.AssertJson("0", Logic.Read("map.dragons.7.feed_counter"));
        }

        /// <summary>
        /// A simple book costs 100 game balance, gives 30 wisdom points, and can be bought 3 times
        /// a day with an 86400 cooldown. Each attack level costs 100 points; level 1 is marked
        /// is_safe, and level 3 has a normal quality with a 0.3 success chance costing 10 balance.
        /// upgrade is spliced into dragon 7's fields, and options is passed on to Logic.
        /// </summary>
        private static Logic Library(string upgrade, string options)
        {
            return new Logic("{" + DragonDefs + ", library_upgrades:{library_options:{min_level:1}, "
                + "books:{library_book_simple:{cost:{game_balance:100}, wisdom_points:30, max_for_day:3, cooldown_duration:86400}}, "
                + "parameters:{library_upgrade_attack:{levels:{'1':{is_safe:true, wisdom_points_cost:100}, '2':{wisdom_points_cost:100}, "
                + "'3':{wisdom_points_cost:100, qualities:{normal:{success_chance:0.3, cost:{game_balance:10}}}}}}}}}",
                "{player:{game_balance:100}, map:{dragons:{'7':{item_id:7, type_id:'fire_dragon', feed_counter:0" + upgrade + "}}}}", options);
        }

        private const string BookArgs = "{BookType:'library_book_simple', DragonId:7, Parameter:'library_upgrade_attack', Quality:'normal'}";

        [Fact]
        public void BuyingALibraryBookSpendsItOnTheDragon()
        {
            // buyBook reads the time from execution_time. With a balance of 100 and a cost of 100
            // the balance drops to 0. BoughtToday becomes 1, the cooldown starts at 1000, and the
            // book is spent at once (Stored stays 0), giving dragon 7 30 points at level 0.
            Library("", "{}");
            globals.context.execution_time = 1000;
            globals.context.player.library.buyBook(Logic.Args(BookArgs));
            Logic.AssertJson("{Stored:0, BoughtToday:1, BuyingCooldown:{TimeStart:1000, Duration:86400}}", Logic.Read("library.Books.library_book_simple"));
            Logic.AssertJson("{Level:0, WisdomPoints:30}", Logic.Read("map.dragons.7.LibraryUpgrades.library_upgrade_attack"));
            Logic.AssertJson("0", Logic.Read("player.game_balance"));
        }

        [Fact]
        public void LibraryBookBeyondTheDailyLimitIsRefused()
        {
            Library("", "{}");
            // BoughtToday already equals max_for_day, and time 1000 lies inside the cooldown that
            // started at 500, so buyBook throws. The error code is carried in the exception's obj.
            globals.context.storage.set_property("library.Books.library_book_simple", Logic.Args("{Stored:0, BoughtToday:3, BuyingCooldown:{TimeStart:500, Duration:86400}}"));
            globals.context.execution_time = 1000;
            haxe.lang.HaxeException refused = Assert.Throws<haxe.lang.HaxeException>(() => globals.context.player.library.buyBook(Logic.Args(BookArgs)));
            Assert.Equal("limit_reached", ((Error)refused.obj).error_code);
        }

        [Fact]
        public void LibraryUpgradeRollDrawsFromTheSeed()
        {
            // Dragon 7 sits at level 2 with the 100 points needed for level 3. With seed 0 and
            // last command id 0 the roll succeeds: the points drop to 0, the balance goes from 100
            // to 90 for the normal quality, and the seed stored in options moves on after the
            // draw.
            Library(", LibraryUpgrades:{library_upgrade_attack:{Level:2, WisdomPoints:100}}", "{random_seed:0, last_command_id:0}");
            globals.context.execution_time = 1000;
            globals.context.player.library.rollUpgrade(Logic.Args(BookArgs));
            Logic.AssertJson("{Level:3, WisdomPoints:0}", Logic.Read("map.dragons.7.LibraryUpgrades.library_upgrade_attack"));
            Logic.AssertJson("49297", Logic.Read("options.random_seed"));
            Logic.AssertJson("90", Logic.Read("player.game_balance"));
        }

        [Fact]
        public void FailedLibraryUpgradeRollFallsToTheSafeLevel()
        {
            // Same seed, but last_command_id 50 changes the draw. It misses the 0.3 chance, and
            // the dragon falls to level 1, the level marked is_safe. The 100 points are spent
            // anyway.
            Library(", LibraryUpgrades:{library_upgrade_attack:{Level:2, WisdomPoints:100}}", "{random_seed:0, last_command_id:50}");
            globals.context.execution_time = 1000;
            globals.context.player.library.rollUpgrade(Logic.Args(BookArgs));
            Logic.AssertJson("{Level:1, WisdomPoints:0}", Logic.Read("map.dragons.7.LibraryUpgrades.library_upgrade_attack"));
        }

        [Fact]
        public void SkipTutorialMarksTheTutorialQuestsDone()
        {
            Logic logic = new Logic("{" + DragonDefs + ", map_items:{earth_habitat:{states:[{}, {}]}, earth_dragon:{category:'eggs', element_types:1}, "
                + "fire_dragon:{category:'eggs', element_types:2}, lava_dragon:{category:'eggs', element_types:3}, basic_farm:{states:[{}, {}]}, mushrooms:{}, "
                + "breeding_cave:{}, fire_habitat:{}}, quests:{tut_1:{tutorial:true, complete:{effects:[]}}, build_farm_quest:{complete:{effects:[]}}}}",
                "{map:{items:{'1':{item_id:1, type_id:'breeding_cave'}, '2':{item_id:2, type_id:'fire_habitat'}}, dragons:{'3':{item_id:3, type_id:'fire_dragon', feed_counter:0}}, "
                + "item_type_index:{breeding_cave:{'1':true}, fire_habitat:{'2':true}, fire_dragon:{'3':true}}}, quests:{}}");
            // Only tut_1 is listed in the arguments. The assertions below show that
            // build_farm_quest is marked done as well, and that new items take ids after the three
            // already saved.
            object result = logic.Execute("skip_tutorial", "{archipelago_id:'a1', earth_dragon_name:'E', lava_dragon_name:'L', quests:['tut_1'], time:1000}");
            Assert.Null(ErrorOf(result));
            Logic.AssertJson("{tut_1:true, build_farm_quest:true}", Logic.Read("quests.done"));
            // The earth dragon becomes item 5 and lives in the new item 4. The lava dragon becomes
            // item 8 and moves into the fire habitat 2 that was already in the state. Both get the
            // names passed in and start at time 1000.
            Logic.AssertJson("{location_id:4, state:{start_time:1000, duration:0, state_id:2}, feed_counter:6, perks:{level_up:1}, name:'E', item_id:5, type_id:'earth_dragon'}", Logic.Read("map.dragons.5"));
            Logic.AssertJson("{location_id:2, state:{start_time:1000, duration:0, state_id:2}, feed_counter:0, name:'L', item_id:8, type_id:'lava_dragon'}", Logic.Read("map.dragons.8"));
        }

        [Fact]
        public void SkipTutorialPaysAListedBuildFarmQuestOnce()
        {
            Logic logic = new Logic("{" + DragonDefs + ", map_items:{earth_habitat:{states:[{}, {}]}, earth_dragon:{category:'eggs', element_types:1}, "
                + "fire_dragon:{category:'eggs', element_types:2}, lava_dragon:{category:'eggs', element_types:3}, basic_farm:{states:[{}, {}]}, mushrooms:{}, "
                + "breeding_cave:{}, fire_habitat:{}}, quests:{build_farm_quest:{complete:{effects:[]}, rewards:{resources:{game_balance:10}}}}}",
                "{player:{game_balance:0}, map:{items:{'1':{item_id:1, type_id:'breeding_cave'}, '2':{item_id:2, type_id:'fire_habitat'}}, dragons:{'3':{item_id:3, type_id:'fire_dragon', feed_counter:0}}, "
                + "item_type_index:{breeding_cave:{'1':true}, fire_habitat:{'2':true}, fire_dragon:{'3':true}}}, quests:{}}");
            // build_farm_quest is listed by name and is also a quest that skip_tutorial completes
            // itself. The balance going from 0 to exactly 10 shows its reward is paid once.
            Assert.Null(ErrorOf(logic.Execute("skip_tutorial", "{archipelago_id:'a1', earth_dragon_name:'E', lava_dragon_name:'L', quests:['build_farm_quest'], time:1000}")));
            Logic.AssertJson("10", Logic.Read("player.game_balance"));
        }

        [Fact]
        public void ClawEventIsStoredAndActiveUntilItsLifetimeEnds()
        {
            // The claw definitions give the gold kind, duration 3600 and factor 2, plus an event
            // entry claw_1 whose condition has type claw.
            new Logic("{_patches:{}, events:{claw:{claw_kind:'gold', claw_duration:3600, claw_factor:2}, "
                + "events:{claw:{'$metaType':'Event', event_id:'claw_1', conditions:[{type:'claw'}]}}}}", "{}");
            // startEvent stores the claw under events.Claw with a lifetime from 1000, and counts
            // the start in the stored data for claw_1.
            globals.context.event_manager.startEvent(Logic.Args("{EventType:'claw', Time:1000}"));
            Logic.AssertJson("{ClawKind:'gold', ClawUsed:false, LifeTime:{CanExpire:true, CreationTime:1000, Duration:3600}, EventId:'claw_1', ClawFactor:2}", Logic.Read("events.Claw"));
            Logic.AssertJson("1", Logic.Read("events.StoredData.claw.claw_1.RepeatCount"));
            // The event is active while Time is below 1000 + 3600 = 4600, so 4599 is active and
            // 4600 is not.
            Assert.True(globals.context.event_manager.eventIsActive(Logic.Args("{EventType:'claw', Time:4599}")));
            Assert.False(globals.context.event_manager.eventIsActive(Logic.Args("{EventType:'claw', Time:4600}")));
        }

        [Fact]
        public void AcceptedQuestGetsItsConditionsAndStartTime()
        {
            new Logic("{quests:{q1:{complete:{conditions:{c1:{}}}}}}", "{quests:{accessible:{q1:true}, accepted:{}, completed:{}, failed:{}}}");
            // Accepting moves q1 out of accessible and into accepted. Its condition c1 starts
            // incomplete with count 0, and start_date is the time passed, 100.
            globals.context.quest.acceptQuest("q1", 100);
            Logic.AssertJson("{conditions:{c1:{complete:false, count:0}}, start_date:100}", Logic.Read("quests.accepted.q1"));
            Assert.Null(Logic.Read("quests.accessible.q1"));
        }

        [Fact]
        public void FreeSpaceIsFoundInAnEmptyLane()
        {
            Logic logic = new Logic("{archipelagos:{a1:{islands:['island_1']}}, map_items:{island_1:{squares:{'0x0':true}}}, global_obstacles:{a1:{'0':{'0':10}}}}",
                "{map:{items:{'1':{item_id:1, type_id:'island_1'}}, item_type_index:{island_1:{'1':true}}}}");
            // The query takes a Haxe Array of archipelago, width and height. An answer with index
            // 0 carries the free rectangle found, here 2 by 2 at the origin of the island's single
            // square.
            haxe.lang.ParamEnum answer = (haxe.lang.ParamEnum)logic.Context.query("map.findFreeSpaceForRect", new Array<object>(new object[] { "a1", 2, 2 }));
            Assert.Equal(0, answer.index);
            Logic.AssertJson("{x:0, y:0, w:2, h:2}", answer.@params[0]);
        }

        [Fact]
        public void GroupPatchChangesADefinitionAndIsUndone()
        {
            // The fourth argument selects group g = p1, so patch p1 overrides a.b with 2 when the
            // definitions load.
            new Logic("{a:{b:1}, _patches:{p1:{a:{b:2}}, p2:{c:3}}}", "{}", "{}", "{g:'p1'}");
            Logic.AssertJson("2", globals.context.defs.searchProperty(new Array<object>(new object[] { "a", "b" })));
            // Switching to p2 undoes p1, so a.b returns to 1, and applies c = 3. The patched
            // definitions no longer show _patches.
            globals.context.defs.setGroup(Logic.Args("{g:'p2'}"));
            Logic.AssertJson("{a:{b:1}, c:3}", globals.context.defs.defs);
        }

        [Fact]
        public void MagicLabMigrationFoldsVariantsAndRaisesTheStorageLevel()
        {
            new Logic("{}", "{player:{resource_storage_level:2}, map:{items:{'3':{item_id:3, type_id:'magic_lab_4'}}, item_type_index:{magic_lab_4:{'3':true}}}}");
            // The migration renames the magic_lab_4 item to magic_lab and moves its index entry to
            // magic_lab, leaving an empty magic_lab_4 set. It also raises the storage level from 2
            // to 3.
            mimevel.modules.ArmorMigration.migrateMagicLab();
            Logic.AssertJson("'magic_lab'", Logic.Read("map.items.3.type_id"));
            Logic.AssertJson("{magic_lab_4:{}, magic_lab:{'3':true}}", Logic.Read("map.item_type_index"));
            Logic.AssertJson("3", Logic.Read("player.resource_storage_level"));
        }
    }
}
