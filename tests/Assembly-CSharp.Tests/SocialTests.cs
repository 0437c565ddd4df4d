using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class SocialTests
    {
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static int Sent(Boot game, string command)
        {
            return game.Server.Players.Single().Batches.SelectMany(b => b["actions"] ?? new Newtonsoft.Json.Linq.JArray())
                .Count(a => (string)a["name"] == command);
        }

        [Fact]
        public void TheStartGivesTheMonthDailyRewardOnceADay()
        {
            using (Boot game = new Boot())
            {
                IPlayerModel player = Locator.GlobalModel.PlayerModel;
                Assert.Equal(1, player.MonthDailyRewardModel.Day);
                Assert.Equal(100, player.GameBalance);
                Assert.IsType<DialogDailyRewardMediator>(GUIManager.I.Dialog.Current);

                SharedLogicCommands.CheckDailyReward();
                Assert.False(Locator.SharedController.OnAction("get_month_daily_reward", new System.Collections.Generic.Dictionary<string, object>()));
                Assert.Equal(1, player.MonthDailyRewardModel.Day);
                Assert.Equal(100, player.GameBalance);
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
                CountButton facebook = Field<CountButton>(dialog, "FacebookButton");
                Assert.Equal("facebook_connect", facebook.LabelText);
                Assert.Equal("facebook_connect", Field<CountButton>(dialog, "GpButton").LabelText);
                Assert.False(Field<CountButton>(dialog, "InviteFriendsButton").Button.isEnabled);
                Assert.False(Field<Component>(dialog, "mGiftsLeftCounter").gameObject.activeSelf);
                Assert.False(Field<CountWidget>(dialog, "mGiftRequestWidget").Visible);

                facebook.Button.OnClick();
                Field<CountButton>(dialog, "GpButton").Button.OnClick();
                EngineLoop.RunUntil(() => false, 30);
                Assert.Same(dialog, GUIManager.I.Dialog.Current);
                Assert.True(facebook.Button.isEnabled);
                Assert.Equal(1, game.Server.Requests.Count(r => r.Route == "app/init"));

                Field<UIButton>(dialog, "CloseButton").OnClick();
                Assert.Null(GUIManager.I.Dialog.Find<DialogFriendsMediator>());
            }
        }
    }
}
