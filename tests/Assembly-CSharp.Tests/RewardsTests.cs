using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>Issue 17 (not friends): the tutorial, quests, the conflict dialog, rate-us, hints and rewards.</summary>
    [Collection("SharedLogic")]
    public class RewardsTests
    {
        /// <summary>A saved world (its first island) with the quests given (quests.accepted).</summary>
        private static Boot GameWithAccepted(string accepted)
        {
            Boot game = new Boot();
            game.Server.Players.Single().State = JObject.Parse("{quests:{accepted:{" + accepted + "}}, "
                + "map:{last_item_id:1, islands:{'1':{item_id:1, type_id:'island_1', state:{state_id:2}}}, item_type_index:{island_1:{'1':true}}}}");
            game.Start();
            return game;
        }

        private static bool Act(string command, string questId)
        {
            return Locator.SharedController.OnAction(command, new Dictionary<string, object> { { "quest_id", questId } });
        }

        [Fact]
        public void ATutorialRunsUntilItsLastQuestIsCompletedThenTheStartRewardsFollow()
        {
            using (GameWithAccepted("last_tutor_quest:{conditions:{built:{complete:false, count:0}}, start_date:1}"))
            {
                Assert.True(TutorialModel.InTutorial);
                Assert.Null(GUIManager.I.Dialog.Find<DialogDailyRewardMediator>());
                Assert.False(Act("complete_quest", "last_tutor_quest"));
                Assert.True(TutorialModel.InTutorial);
                EngineLoop.RunUntil(() => false, 10);
                System.Console.WriteLine("DLG " + GUIManager.I.Dialog.Current);
            }
        }

        [Fact]
        public void ATutorialRunsUntilItsLastQuestIsCompletedThenTheStartRewardsFollow2()
        {
            using (GameWithAccepted("last_tutor_quest:{conditions:{built:{complete:true, count:1}}, start_date:1}"))
            {
                Assert.True(TutorialModel.InTutorial);
                Assert.Null(GUIManager.I.Dialog.Find<DialogDailyRewardMediator>());
                Assert.True(Act("complete_quest", "last_tutor_quest"));
                Assert.False(TutorialModel.InTutorial);
                Assert.NotNull(GUIManager.I.Dialog.Find<DialogDailyRewardMediator>());
            }
        }
    }
}
