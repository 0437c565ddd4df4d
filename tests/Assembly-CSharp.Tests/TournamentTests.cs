using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>The screens around the battle: the tournament dialog, the league member popup, the team choice.</summary>
    [Collection("SharedLogic")]
    public class TournamentTests
    {
        private const string Tournament = "tournament:{status:'active', battle_points:320, rank:7, win_streak:0, config:{start_date:0, duration:604800000, "
            + "rewards:[{type:'battle_points', required_count:500, resources:{game_balance:100}}, {type:'battle_points', required_count:200, resources:{food:5}}]}}";

        private static Boot GameWith(string player)
        {
            Boot game = new Boot();
            game.Server.Players.Single().State = JObject.Parse("{player:{" + player + "}}");
            game.Start();
            return game;
        }

        private static T Field<T>(object view, string name)
        {
            return (T)view.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        }

        [Fact]
        public void TheTournamentMapShowsTheStatusTabWithTheBarTowardTheNextReward()
        {
            using (GameWith(Tournament))
            {
                Locator.Container.Use<IScreenMapServices>().ShowMapTournament();
                DLFDialogTournamentMediator dialog = GUIManager.I.Dialog.Find<DLFDialogTournamentMediator>();
                DLFTournamentTabElementMediator tab = Field<DLFTournamentTabElementMediator>(dialog, "mStatusTab");
                Assert.Equal(0.64f, Field<ClippedProgressbar>(tab, "mBattleRewardSlider").Progress, 3);
                Assert.Equal("500", Field<UILabel>(tab, "mBattleRewardLabel").text);
                Assert.Equal("7", Field<UILabel>(tab, "mRatingLabel").text);
                Assert.Equal("100", Field<UILabel>(Field<RewardElementMediator>(tab, "mRewardElement"), "mCountLabel").text);
            }
        }

        [Fact]
        public void PastTheLastRewardTheBarIsFullAndAllRewardsAreReceived()
        {
            using (GameWith(Tournament.Replace("battle_points:320", "battle_points:640")))
            {
                Locator.Container.Use<IScreenMapServices>().ShowMapTournament();
                DLFTournamentTabElementMediator tab = Field<DLFTournamentTabElementMediator>(GUIManager.I.Dialog.Find<DLFDialogTournamentMediator>(), "mStatusTab");
                Assert.Equal(1f, Field<ClippedProgressbar>(tab, "mBattleRewardSlider").Progress);
                Assert.Equal("500", Field<UILabel>(tab, "mBattleRewardLabel").text);
                Assert.True(Field<UILabel>(tab, "mAllBattleRewardsReseivedLabel").gameObject.activeSelf);
                Assert.False(Field<RewardElementMediator>(tab, "mRewardElement").gameObject.activeSelf);
            }
        }

        // Nothing in this version shows a reward step's rewards: the test calls SetRewards as its caller would,
        // with the layouts the prefab holds (one pivot set per DLFRewardsCountType).
        [Fact]
        public void TheRewardsPanelSaysAllReceivedForNoneAndLaysTwoRewardsOnTheTwoRewardPivots()
        {
            using (GameWith(""))
            {
                GameObject panelObject = (GameObject)Object.Instantiate(Resources.Load("DLFTournamentRewards"));
                DLFTournamentRewardsGUIMediator panel = panelObject.AddComponent<DLFTournamentRewardsGUIMediator>();
                for (int layout = 0; layout < 7; layout++)
                {
                    DLFPivotsContaner pivots = new GameObject("Layout" + layout).AddComponent<DLFPivotsContaner>();
                    pivots.mPivots = Enumerable.Range(0, 4).Select(p => new GameObject("Pivot" + p)).ToList();
                    for (int p = 0; p < 4; p++)
                        pivots.mPivots[p].transform.localPosition = new Vector3(layout, p, 0);
                    Field<System.Collections.Generic.List<DLFPivotsContaner>>(panel, "mPivotsContaners").Add(pivots);
                }
                panel.SetRewards(null);
                Assert.True(Field<UILabel>(panel, "mLabelAllRewardsReseived").gameObject.activeSelf);

                panel.SetRewards(Locator.Container.Use<Assets.Scripts.Rewards.IRewardsHelper>().ParseRewards(
                    Helper.JSON.ToValue("{game_balance:100, food:5}"), null).GetAllRewards().ToList());
                Assert.False(Field<UILabel>(panel, "mLabelAllRewardsReseived").gameObject.activeSelf);
                Assets.Scripts.Rewards.DLFRewardItem[] items = panel.GetComponentsInChildren<Assets.Scripts.Rewards.DLFRewardItem>();
                Assert.Equal(new[] { "100", "5" }, items.Select(item => Field<UILabel>(item, "mCountLabel").text));
                Assert.Equal(new[] { new Vector3(3, 0, 0), new Vector3(3, 1, 0) }, items.Select(item => item.transform.localPosition));
            }
        }
    }
}
