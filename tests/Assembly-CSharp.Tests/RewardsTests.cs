/*
 * Tests progression and rewards in a booted game whose server-side player state is seeded with
 * JSON before Start. The areas covered are tutorial quests, the quest-reward tool, the conflict
 * dialog after a refused purchase, the rate-us schedule, the review gift, an ad reward left in a
 * file, and the first sign-in reward. Commands go through Locator.SharedController.OnAction, which
 * returns whether the logic accepted them. The tests then read PlayerModel, QuestModel and the
 * open dialogs. Disposing the Boot ends each game.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The tutorial, quests, the conflict dialog, rate-us, hints and rewards.</summary>
    [Collection("SharedLogic")]
    public class RewardsTests
    {
        /// <summary>A saved world (its first island) with the quests given (quests.accepted).</summary>
        private static Boot GameWithAccepted(string accepted)
        {
            // The state is replaced before Start so the game loads it. The single island's item_id
            // 1 matches last_item_id and its item_type_index entry.
            Boot game = new Boot();
            game.Server.Players.Single().State = JObject.Parse("{quests:{accepted:{" + accepted + "}}, "
                + "map:{last_item_id:1, islands:{'1':{item_id:1, type_id:'island_1', state:{state_id:2}}}, item_type_index:{island_1:{'1':true}}}}");
            game.Start();
            return game;
        }

        private static bool Act(string command, string questId)
        {
            // Returns false when the logic refuses the command, for example when a quest's
            // conditions are unmet.
            return Locator.SharedController.OnAction(command, new Dictionary<string, object> { { "quest_id", questId } });
        }

        [Fact]
        public void ATutorialRunsUntilItsLastQuestIsCompletedThenTheStartRewardsFollow()
        {
            using (GameWithAccepted("last_tutor_quest:{conditions:{built:{complete:true, count:1}}, start_date:1}"))
            {
                Assert.True(TutorialModel.InTutorial);
                // The daily reward dialog is held back while the tutorial runs and appears once it
                // ends.
                Assert.Null(GUIManager.I.Dialog.Find<DialogDailyRewardMediator>());
                Assert.True(Act("complete_quest", "last_tutor_quest"));
                Assert.False(TutorialModel.InTutorial);
                Assert.NotNull(GUIManager.I.Dialog.Find<DialogDailyRewardMediator>());
                Assert.Equal(100, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        [Fact]
        public void AQuestWhoseConditionsAreNotMetStaysAcceptedAndTheTutorialGoesOn()
        {
            using (GameWithAccepted("last_tutor_quest:{conditions:{built:{complete:false, count:0}}, start_date:1}"))
            {
                // With complete:false in the quest's conditions, the command is refused and
                // nothing changes.
                Assert.False(Act("complete_quest", "last_tutor_quest"));
                Assert.True(TutorialModel.InTutorial);
                Assert.False(Locator.GlobalModel.QuestModel.IsQuestComplete("last_tutor_quest"));
            }
        }

        [Fact]
        public void TheQuestRewardToolPlacesTheRewardBuildingAndPaysTheCompletedQuestOnce()
        {
            using (Boot game = new Boot())
            {
                // farm_quest_1 is already completed with its reward unpaid, and the balance starts
                // at 5.
                game.Server.Players.Single().State = JObject.Parse("{player:{game_balance:5, month_daily_rewards:{day:1}}, quests:{completed:{farm_quest_1:true}}, "
                    + "map:{last_item_id:1, islands:{'1':{item_id:1, type_id:'island_1', state:{state_id:2}}}, item_type_index:{island_1:{'1':true}}}}");
                game.Start();
                IToolManager tools = Locator.Container.Use<IToolManager>();
                QuestRewardTool tool = (QuestRewardTool)tools.SwitchTool(Constants.QUEST_REWARD_TOOL);
                tools.SetTarget(Locator.GlobalModel.Definitions.Quests.Single(q => q.TypeId == "farm_quest_1"));
                // Waits, for up to 600 frames, until the tool has built its target view, since
                // ConfirmTool needs it.
                Assert.True(EngineLoop.RunUntil(() => tool.TargetView != null, 600));
                Assert.True(tools.ConfirmTool());
                Assert.True(tool.AllSet);

                int farm = Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("farm").Single();
                Assert.NotNull(Locator.Container.Use<IMapView>().GetView(farm));
                // The balance goes from 5 to 55, so the reward paid 50 coins, along with 10 food.
                Assert.Equal(55, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.Equal(10, Locator.GlobalModel.PlayerModel.Food);
                Assert.True(Locator.GlobalModel.QuestModel.IsQuestComplete("farm_quest_1"));
                // The collection reaches the server in a batch containing collect_quest_reward.
                Assert.True(EngineLoop.RunUntil(() => game.Server.Players.Single().Batches.Any(b => b.ToString().Contains("collect_quest_reward")), 600));

                // A second collection is refused and the balance stays at 55, so the reward is
                // paid only once.
                Assert.False(Locator.SharedController.OnAction("collect_quest_reward", new Dictionary<string, object> { { "quest_id", "farm_quest_1" }, { "data", new Dictionary<string, object>() } }));
                Assert.Equal(55, Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        private static T Widget<T>(object mediator, string field)
        {
            // Reads a private instance field by name; a misspelt name gives a null FieldInfo and
            // GetValue then throws.
            return (T)mediator.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mediator);
        }

        [Fact]
        public void AServerConflictOnAPurchaseTheLogicCannotRepeatShowsTheConflictDialog()
        {
            using (Boot game = new Boot())
            {
                // The server answers every buy_map_item batch with not_enough_resources. The local
                // command still succeeds, and the conflict appears later when the verdict arrives.
                game.Server.BatchVerdicts = JObject.Parse("{buy_map_item:{error_code:'not_enough_resources'}}");
                Assert.True(Locator.SharedController.OnAction("buy_map_item", new Dictionary<string, object>
                {
                    { "type_id", "habitat_fire_1" }, { "coords", new Dictionary<string, object> { { "x", 10 }, { "y", 12 } } }, { "rotation", 0 },
                    { "buy_for_real_balance", false }, { "archipelago_id", Locator.Container.Use<INavigationService>().CurrentArchipelago }
                }));
                Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Dialog.Find<DialogYesNoMediator>() != null, 600));
                DialogYesNoMediator dialog = GUIManager.I.Dialog.Find<DialogYesNoMediator>();
                Assert.Equal(Locale.Get("error_not_enough_resources_title"), Widget<UILabel>(dialog, "mTitleLabel").text);
                Assert.Single(Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("habitat"));
            }
        }

        [Fact]
        public void TheRateUsPromptComesAtALevelUpFromLevelEightThenWaitsItsIntervalWhichDoubles()
        {
            using (Boot game = new Boot())
            {
                // Clears the saved schedule so that an earlier run's date cannot affect this one.
                PlayerPrefs.DeleteKey("date_for_rate_us");
                PlayerPrefs.DeleteKey("days_interval_for_rate_us");
                game.Server.Players.Single().State = JObject.Parse("{player:{level:7}}");
                // A reload in the running app (the same services) loads the level-7 player.
                Locator.Updater.ReloadApp(ReloadResaon.ByServer);
                Assert.True(EngineLoop.RunUntil(() => Locator.GlobalModel.PlayerModel.Level == 7, 3600));
                // The player's level as a server reply sets it (no command raises it).
                Locator.SharedController.UnconditionalDataSetToState(Helper.JSON.ToValue("{state:{player:{level:8}}}"));
                // Current time in seconds, from DateTimeToUnix divided by 1000.
                int now = (int)(ToolHelper.DateTimeToUnix(System.DateTime.Now) / 1000L);
                // Reaching level 8 schedules the prompt 3 days (3 × 86400 s) ahead, allowing 5 s
                // of slack, and stores the doubled interval 6.
                Assert.InRange(PlayerPreferences.DateForRateUsDialog, now + 3 * 86400 - 5, now + 3 * 86400);
                Assert.Equal(6, PlayerPreferences.DaysIntervalForRateUs);

                int next = PlayerPreferences.DateForRateUsDialog;
                Locator.SharedController.UnconditionalDataSetToState(Helper.JSON.ToValue("{state:{player:{level:9}}}"));
                // Level 9 comes before the scheduled date, so the date stays where it was.
                Assert.Equal(next, PlayerPreferences.DateForRateUsDialog);
            }
        }

        /// <summary>A start with the rate-us offer in the given status; the platform dialog it opens is answered.</summary>
        private static Boot StartWithReviewOffer(int status, bool answer)
        {
            Boot game = new Boot();
            // The status number is spliced into the JSON, so status 5 gives {status:5}.
            game.Server.Players.Single().State = JObject.Parse("{player:{gift_for_review:{current:{id:'r1', status:" + status + "}}}}");
            game.Start();
            ((AndroidListener)Object.FindObjectOfType(typeof(AndroidListener))).Answer(answer);
            return game;
        }

        [Fact]
        public void AnOpenReviewOfferAgreedToAtTheStartIsReportedReviewedAndTheNextStartGivesTheGiftOnce()
        {
            // An offer in status 5 that is agreed to at the start is reported with status 3.
            using (StartWithReviewOffer(5, true))
                Assert.Equal(3, Locator.GlobalModel.PlayerModel.GiftForReview.Status);
            using (StartWithReviewOffer(3, true))
            {
                // At the next start, status 3 moves to 2 and pays 10. A repeated report is then
                // refused, so the gift is paid only once.
                Assert.Equal(2, Locator.GlobalModel.PlayerModel.GiftForReview.Status);
                Assert.Equal(10, Locator.GlobalModel.PlayerModel.RealBalance);
                Assert.False(Locator.SharedController.OnAction("gift_for_review_status_report", new Dictionary<string, object> { { "status", 2 }, { "time", 5 } }));
                Assert.Equal(10, Locator.GlobalModel.PlayerModel.RealBalance);
            }
        }

        [Fact]
        public void AnAdRewardLeftByTheAdNetworkIsClaimedAtTheStartAndDroppedWhenTheServerRefusesIt()
        {
            using (Boot game = new Boot())
            {
                string file = System.IO.Path.Combine(Application.persistentDataPath, "reward_1");
                // The game picks up the file from persistentDataPath at start and deletes it once
                // handled, which is what the wait below checks.
                System.IO.File.WriteAllText(file, "referrer=x&reward=5&sig=s");
                game.Start();
                Assert.True(EngineLoop.RunUntil(() => !System.IO.File.Exists(file), 600));
                // The reward value is forwarded as a form field. The server refuses it, so the
                // balance stays at 0.
                Assert.Equal("5", game.Server.Requests.Last(r => r.Route == "app/ad_reward").Form["reward"]);
                Assert.Equal(0, Locator.GlobalModel.PlayerModel.RealBalance);
            }
        }

        /// <summary>The command Initializer sends at the start when Game Center has signed the player in.</summary>
        private static bool GameCenterReward()
        {
            return Locator.SharedController.OnAction("first_time_game_center_reward", new Dictionary<string, object> { { "player_name", "" } });
        }

        [Fact]
        public void TheFirstGameCenterSignInPaysItsRewardToAGoogleClientAndOnlyMarksItForADefaultOne()
        {
            using (new Boot())
            {
                // The default build pays 10 for the first sign-in and marks the reward as taken.
                Assert.True(GameCenterReward());
                Assert.True(Locator.GlobalModel.PlayerModel.HasFirstTimeGameCenterReward);
                Assert.Equal(10, Locator.GlobalModel.PlayerModel.RealBalance);
            }
            try
            {
                // An Amazon build is the logic's "default" client.
                Boot.BuildConfig("buildType", "Amazon");
                using (new Boot())
                {
                    Assert.True(GameCenterReward());
                    Assert.True(Locator.GlobalModel.PlayerModel.HasFirstTimeGameCenterReward);
                    Assert.Equal(0, Locator.GlobalModel.PlayerModel.RealBalance);
                }
            }
            finally
            {
                // Restores the default build type in finally so that later tests in the collection
                // boot the usual configuration.
                Boot.BuildConfig("buildType", "Android");
            }
        }
    }
}
