using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class ScratchTests
    {
        private readonly ITestOutputHelper o;
        public ScratchTests(ITestOutputHelper o) { this.o = o; }

        [Fact]
        public void Patch()
        {
            using (Boot game = new Boot())
            {
                game.Server.Players.Single().Group = 1;
                game.Server.Players.Single().State["player"] = JObject.Parse("{game_balance:100}");
                game.Start();
                o.WriteLine("client cost " + Locator.Def.GetDefinition<ObjectDefinition>("habitat_fire_1").BuyCost.GameBalance);
                var coords = new Dictionary<string, object> { { "x", 10 }, { "y", 12 } };
                bool ok = Locator.SharedController.OnAction("buy_map_item", new Dictionary<string, object>
                {
                    { "type_id", "habitat_fire_1" }, { "coords", coords }, { "rotation", 0 }, { "buy_for_real_balance", false },
                    { "archipelago_id", Locator.Container.Use<INavigationService>().CurrentArchipelago }
                });
                o.WriteLine("ok " + ok + " gold " + Locator.GlobalModel.PlayerModel.GameBalance);
            }
        }

        [Fact]
        public void House()
        {
            using (Boot game = new Boot())
            {
                var coords = new Dictionary<string, object> { { "x", 10 }, { "y", 12 } };
                bool ok = Locator.SharedController.OnAction("buy_map_item", new Dictionary<string, object>
                {
                    { "type_id", "guild_house" }, { "coords", coords }, { "rotation", 0 }, { "buy_for_real_balance", false },
                    { "archipelago_id", Locator.Container.Use<INavigationService>().CurrentArchipelago }
                });
                o.WriteLine("ok " + ok);
                int id = Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("guild_house").Single();
                var model = Locator.GlobalModel.MapProxy.GetObjectModel(id);
                o.WriteLine(model.GetType() + " state " + model.StateId);
                EngineLoop.RunUntil(() => model.StateId == 2, 600);
                o.WriteLine(model.GetType() + " state " + model.StateId);
                var view = (IMapObjectView)Locator.Container.Use<IMapView>().GetView(id);
                o.WriteLine("view " + view);
                view.ShowScreen();
                EngineLoop.RunFrame();
                object screen = GUIManager.I.Screen.Current;
                o.WriteLine("screen " + screen);
                ((LabeledButton)screen.GetType().GetField("mGuildsButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen)).Button.OnClick();
                EngineLoop.RunFrames(3);
                o.WriteLine("dialog " + GUIManager.I.Dialog.Find<DialogGuildsMediator>());
            }
        }
    
        [Fact]
        public void Help()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer me = game.Server.Players.Single();
                me.State["player"] = JObject.Parse("{resources:{food:3}}");
                me.State["guild"] = JObject.Parse("{guild_id:'g1', name:'Knights', level:3, guild_members:{'" + me.Uid + "':{guild_role:'GuildMember'}, u1:{guild_role:'Head', help_request_id:1}}, "
                    + "chat:{messages:{'1':{'$metaType':'HelpRequestMessage', id:1, lifetime:{creation_time:0, can_expire:false, duration:0}, help_request:{requester_id:'u1', resource_def_type_id:'food', given_amount:0, requested_amount:100, assigned_amount:0, helped_users_ids:[]}}}}}");
                game.Start();
                GUIManager.I.Dialog.CloseAll();
                EventDelegate.Execute(((ScreenMainMediator)GUIManager.I.Screen.Current).GuildChatButton.Button.onClick);
                EngineLoop.RunFrames(2);
                var line = (Guilds.HelpRequestMessageView)Object.FindObjectOfType(typeof(Guilds.HelpRequestMessageView));
                o.WriteLine("line " + line);
                Boot.Field<UnityEngine.UI.Button>(line, "btnHelp").onClick.Invoke();
                EngineLoop.RunFrames(2);
                o.WriteLine("food " + Locator.GlobalModel.PlayerModel.Resources.Get("food") + " json " + game.Server.Players.Single().Batches.LastOrDefault());
                var msg = Locator.GlobalModel.Guild.Chat.ChatMessages.Values.Single();
                o.WriteLine("msg " + msg + " " + ((Guilds.Models.Messages.Chat.HelpRequestMessage)msg).HelpRequest.GivenAmount);
            }
        }
    
        [Fact]
        public void Rock()
        {
            using (Boot game = new Boot())
            {
                game.Server.Players.Single().State = JObject.Parse("{player:{month_daily_rewards:{day:1}}, map:{last_item_id:5, item_type_index:{habitat_fire_1:{'1':true}, dragon_rock_1:{'2':true}}, archipelagos:{archipelago_1:{'1':true, '2':true}}, "
                    + "items:{'1':{item_id:1, type_id:'habitat_fire_1', state:{state_id:4}, rotation:0, coords:{x:10, y:12}}, '2':{item_id:2, type_id:'dragon_rock_1', state:{state_id:0}, rotation:0, coords:{x:4, y:4}}}, "
                    + "dragons:{'5':{item_id:5, type_id:'dragon_fire', name:'A', location_id:1, feed_counter:8, state:{state_id:3}}}}}");
                game.Start();
                ((IMapObjectView)Locator.Container.Use<IMapView>().GetView(2)).ShowScreen();
                EngineLoop.RunFrame();
                object screen = GUIManager.I.Screen.Current;
                o.WriteLine("screen " + screen);
                ((LabeledButton)screen.GetType().GetField("mRemoveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen)).Button.OnClick();
                var dialog = GUIManager.I.Dialog.Find<DialogObstacleCleanDragonSelectionMediator>();
                o.WriteLine("dialog " + dialog);
                EventDelegate.Execute(Boot.Field<UIButton>(dialog, "mStartButton").onClick);
                EngineLoop.RunFrames(2);
                var model = Locator.GlobalModel.MapProxy.GetObjectModel(2);
                o.WriteLine("state " + model.StateId + " left " + model.TimeToNextState);
                var dragon = Locator.GlobalModel.ModelsPool.Dragons.Single();
                o.WriteLine("activity " + dragon.ActivityType);
            }
        }
    
        private Boot Hab(string state, string player)
        {
            Boot game = new Boot();
            game.Server.Players.Single().State = JObject.Parse("{player:{month_daily_rewards:{day:1}, " + player + "}, map:{last_item_id:5, item_type_index:{island_1:{'2':true}, habitat_fire_1:{'1':true}}, archipelagos:{archipelago_1:{'1':true, '2':true}}, "
                + "islands:{'2':{item_id:2, type_id:'island_1', state:{state_id:2}}}, items:{'1':{item_id:1, type_id:'habitat_fire_1', state:" + state + ", rotation:0, coords:{x:10, y:12}}}}}");
            game.Start();
            GUIManager.I.Dialog.CloseAll();
            ((IMapObjectView)Locator.Container.Use<IMapView>().GetView(1)).ShowScreen();
            EngineLoop.RunFrame();
            return game;
        }

        [Fact]
        public void Speed()
        {
            long now = (long)TimeProvider.Instance.GetTime();
            using (Boot game = Hab("{state_id:0, start_time:" + now + ", duration:3600000}", "real_balance:3"))
            {
                object screen = GUIManager.I.Screen.Current;
                o.WriteLine("screen " + screen);
                var b = F.Get<ProgressButton>(screen, "mSpeedUpButton");
                o.WriteLine("active " + b.gameObject.activeSelf);
                b.Button.OnClick();
                EngineLoop.RunFrame();
                o.WriteLine("dialog " + GUIManager.I.Dialog.Current);
                var d = GUIManager.I.Dialog.Find<DialogYesNoMediator>();
                if (d != null) d.Confirm();
                EngineLoop.RunFrames(3);
                var m = Locator.GlobalModel.MapProxy.GetObjectModel(1);
                o.WriteLine("real " + Locator.GlobalModel.PlayerModel.RealBalance + " state " + m.StateId + " left " + m.TimeToNextState);
                EngineLoop.RunFrames(120);
                o.WriteLine("real " + Locator.GlobalModel.PlayerModel.RealBalance + " state " + m.StateId + " left " + m.TimeToNextState);
            }
        }

        [Fact]
        public void Upgrade()
        {
            using (Boot game = Hab("{state_id:2}", "game_balance:0"))
            {
                object screen = GUIManager.I.Screen.Current;
                var b = F.Get<LabeledButton>(screen, "mUpgradeButton");
                o.WriteLine("active " + b.gameObject.activeSelf);
                b.Button.OnClick();
                EngineLoop.RunFrame();
                o.WriteLine("dialog " + GUIManager.I.Dialog.Current);
                var d = GUIManager.I.Dialog.Find<DialogYesNoMediator>();
                if (d != null) d.Confirm();
                EngineLoop.RunFrames(10);
                var m = Locator.GlobalModel.MapProxy.GetObjectModel(1);
                o.WriteLine("type " + m.TypeId + " state " + m.StateId + " tool " + Locator.Container.Use<IToolManager>().CurrentToolName);
                m = Locator.GlobalModel.MapProxy.GetObjectModel(1);
                o.WriteLine("type " + m.TypeId + " state " + m.StateId + " pos " + ((IMapObjectModel)m).Position + " view " + Locator.Container.Use<IMapView>().GetView(1) + " screen " + GUIManager.I.Screen.Current);
            }
        }
    }
}
namespace AssemblyCSharp.Tests
{
    internal static class F
    {
        public static T Get<T>(object o, string name)
        {
            for (System.Type t = o.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(o);
            }
            return default(T);
        }
    }
}
