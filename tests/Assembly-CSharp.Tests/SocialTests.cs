/*
 * End-to-end UI tests on a booted client talking to the test server: the daily reward at start,
 * the friends dialog, map hints, a quest-complete dialog and the drop effect. Each test owns a
 * Boot inside a using block so that it is disposed at the end. GameWith builds a saved world
 * holding one map item and starts the game. Field, imported statically from Boot, reads dialog
 * fields by name, and Sent counts the commands the client has posted.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class SocialTests
    {
        private static int Sent(Boot game, string command)
        {
            // Counts actions with the given name across every batch the server's only player has
            // received. Batches without "actions" count as empty, and Single() fails unless the
            // server has exactly one player.
            return game.Server.Players.Single().Batches.SelectMany(b => b["actions"] ?? new Newtonsoft.Json.Linq.JArray())
                .Count(a => (string)a["name"] == command);
        }

        [Fact]
        public void TheStartGivesTheMonthDailyRewardOnceADay()
        {
            using (Boot game = new Boot())
            {
                IPlayerModel player = Locator.GlobalModel.PlayerModel;
                // Booting already claims day 1 and leaves the daily reward dialog showing, with a
                // balance of 100.
                Assert.Equal(1, player.MonthDailyRewardModel.Day);
                Assert.Equal(100, player.GameBalance);
                Assert.IsType<DialogDailyRewardMediator>(GUIManager.I.Dialog.Current);

                // A second check on the same day changes nothing: OnAction refuses the command,
                // and the day and the balance stay the same.
                SharedLogicCommands.CheckDailyReward();
                Assert.False(Locator.SharedController.OnAction("get_month_daily_reward", new System.Collections.Generic.Dictionary<string, object>()));
                Assert.Equal(1, player.MonthDailyRewardModel.Day);
                Assert.Equal(100, player.GameBalance);
                // Within 600 frames the claim reaches the server, and it is sent only once.
                Assert.True(EngineLoop.RunUntil(() => Sent(game, "get_month_daily_reward") > 0, 600));
                Assert.Equal(1, Sent(game, "get_month_daily_reward"));
            }
        }

        [Fact]
        public void TheFriendsDialogShowsTheConnectButtonsAndSignInAnswersNotSignedIn()
        {
            using (Boot game = new Boot())
            {
                GUIManager.I.Dialog.CloseAll();
                DialogFriendsMediator dialog = GUIManager.I.Dialog.ShowDialog<DialogFriendsMediator>();
                // None of the social accounts is connected. Both connect buttons show the same
                // label, inviting is disabled, and the gift counter and gift request widget are
                // hidden.
                CountButton facebook = Field<CountButton>(dialog, "FacebookButton");
                Assert.Equal("facebook_connect", facebook.LabelText);
                Assert.Equal("facebook_connect", Field<CountButton>(dialog, "GpButton").LabelText);
                Assert.False(Field<CountButton>(dialog, "InviteFriendsButton").Button.isEnabled);
                Assert.False(Field<Component>(dialog, "mGiftsLeftCounter").gameObject.activeSelf);
                Assert.False(Field<CountWidget>(dialog, "mGiftRequestWidget").Visible);

                facebook.Button.OnClick();
                Field<CountButton>(dialog, "GpButton").Button.OnClick();
                // The condition is never true, so this simply runs 30 frames. After them the
                // dialog is still open, the Facebook button is enabled again, and the only
                // app/init request is the one from booting.
                EngineLoop.RunUntil(() => false, 30);
                Assert.Same(dialog, GUIManager.I.Dialog.Current);
                Assert.True(facebook.Button.isEnabled);
                Assert.Equal(1, game.Server.Requests.Count(r => r.Route == "app/init"));

                // Closing removes the dialog from the dialog manager, so Find returns null.
                Field<UIButton>(dialog, "CloseButton").OnClick();
                Assert.Null(GUIManager.I.Dialog.Find<DialogFriendsMediator>());
            }
        }

        /// <summary>A saved world with one map item (id 1) of the type given in the state given.</summary>
        private static Boot GameWith(string typeId, int stateId)
        {
            Boot game = new Boot();
            // The single item has id 1, the given type and state, and sits at 10, 12 on
            // archipelago_1. CloseAll clears the dialogs that booting opens, such as the daily
            // reward one.
            game.Server.Players.Single().State = Newtonsoft.Json.Linq.JObject.Parse("{map:{last_item_id:1, item_type_index:{" + typeId + ":{'1':true}}, archipelagos:{archipelago_1:{'1':true}}, "
                + "items:{'1':{item_id:1, type_id:'" + typeId + "', state:{state_id:" + stateId + "}, rotation:0, coords:{x:10, y:12}}}}}");
            game.Start();
            GUIManager.I.Dialog.CloseAll();
            return game;
        }

        [Fact]
        public void AHintPointsTheCameraAtTheMapObjectAndOpensItsScreen()
        {
            using (GameWith("habitat_fire_1", 0))
            {
                IObjectView view = Locator.Container.Use<IMapView>().GetView(1);
                // SelectObject completes at once: it opens the habitat screen, points the camera
                // within 3 units of the view, and clears SelectInProgress. The hint pool throws
                // for an action name it does not know.
                Assert.True(Locator.Container.Use<INavigationService>().SelectObject(1));
                Assert.IsType<ScreenHabitatMediator>(GUIManager.I.Screen.Current);
                Vector3 look = Locator.Container.Use<ICameraPlaneMover>().LookToPoint;
                Assert.True((look - view.GameInstance.transform.position).magnitude < 3, look.ToString());
                Assert.False(Locator.Container.Use<INavigationService>().SelectInProgress);
                System.Exception error = Assert.Throws<System.Exception>(() => Locator.Container.Use<IQuestHintPool>().Execute("x", null));
                Assert.Equal("No hint action with name 'x'", error.Message);
            }
        }

        [Fact]
        public void AFinishedDragonQuestShowsTheQuestCompleteDialog()
        {
            using (GameWith("dragon_quest_1", 2))
            {
                ((IMapObjectView)Locator.Container.Use<IMapView>().GetView(1)).ShowScreen();
                DialogQuestCompleteMediator dialog = GUIManager.I.Dialog.Find<DialogQuestCompleteMediator>();
                Assert.Equal(Locale.Get("dragon_quest_1_name"), Field<UILabel>(dialog, "mTitle").text);
                Assert.Equal(Locale.Get("dragon_quest_1_complete"), Field<UILabel>(dialog, "mText").text);
                Field<UIButton>(dialog, "mOkButton").OnClick();
                Assert.Null(GUIManager.I.Dialog.Find<DialogQuestCompleteMediator>());
            }
        }

        [Fact]
        public void TheDropEffectShowsTheRewardCountOverTheBuilding()
        {
            using (GameWith("habitat_fire_1", 1))
            {
                // The amount 1500 is shown with a group separator as "+ 1,500". After 30 frames
                // the effect is found as a clone of DropEffect.
                DropManager.Instance.ShowEffect(1, "DropEffect", 1500, "game_balance");
                EngineLoop.RunUntil(() => false, 30);
                TextMesh text = GameObject.Find("DropEffect(Clone)").GetComponent<TextMesh>();
                Assert.Equal("+ 1,500", text.text);
            }
        }
    }
}
