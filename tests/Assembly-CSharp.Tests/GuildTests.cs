/*
 * Drives the guild features of a booted game through their views. These include the guilds dialog
 * with its search, top list, create, members, events and emblem pages, as well as the guild chat,
 * help requests and the guild tutorial. Worlds are set up by writing JSON into the server players'
 * state before game.Start: Knights adds another world that holds guild g1, and InKnights puts the
 * player into g1 with the given roles. Clicks run the onClick delegates of private fields read
 * through Field, and EngineLoop frames follow each click so views can update before the asserts.
 * The server's batches show which guild commands were sent.
 */
using System.Linq;
using System.Reflection;
using Garsatia.Gui;
using Guilds.Models;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using ChatScreen = GuildChat.uGUI.ScreenGuildChatUguiView;
using InfoPage = Garsatia.Gui.GuildInfoMediator;
using TextMessage = Guilds.Models.Messages.Chat.TextMessage;
using static AssemblyCSharp.Tests.Boot;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class GuildTests
    {
        /// <summary>
        /// Runs the button's onClick delegates directly, the way a tap on it would.
        /// </summary>
        private static void Click(UIButton button) => EventDelegate.Execute(button.onClick);
        /// <summary>
        /// Null while the player belongs to no guild, which the refusal and leave tests rely on.
        /// </summary>
        private static Guild Mine => Locator.GlobalModel.Guild.CurrentGuild;

        /// <summary>Another world on the server holding an open guild "Knights" (g1) of two members.</summary>
        private static void Knights(Boot game) => game.Server.CreatePlayer().State["guild"] = JObject.Parse("{guild_id:'g1', name:'Knights', level:3, guild_type:0,"
            + " minimum_entry_level:0, guild_members:{u1:{guild_role:'Head'}, u2:{guild_role:'GuildMember'}}}");

        /// <summary>A game whose player is in "Knights" (g1) with the given role, beside other worlds of the server with the other roles given.</summary>
        private static Boot InKnights(string role, params string[] others)
        {
            Boot game = new Boot();
            Server.ServerPlayer player = game.Server.Players.Single();
            // Each extra role creates another server player and adds its uid as a member, so
            // InKnights("Head", "GuildMember") gives a guild of two. The state is written before
            // Start so that this start loads it.
            player.State["guild"] = JObject.Parse("{guild_id:'g1', name:'Knights', level:3, guild_members:{'" + player.Uid + "':{guild_role:'" + role + "'}"
                + string.Concat(others.Select(o => ", '" + game.Server.CreatePlayer().Uid + "':{guild_role:'" + o + "'}")) + "}}");
            game.Start();
            return game;
        }

        /// <summary>The guilds dialog, as the guild house's button opens it, once the dialogs of the start are closed.</summary>
        private static DialogGuildsMediator Open()
        {
            // Start-up can leave several dialogs queued, so the front one is closed until none is
            // left.
            for (IView front = GUIManager.I.Dialog.Current; front != null; front = GUIManager.I.Dialog.Current)
                front.Close();
            DialogGuildsMediator dialog = GUIManager.I.ShowDialog<DialogGuildsMediator>();
            // Five frames give the dialog time to open and fill its first page.
            EngineLoop.RunFrames(5);
            return dialog;
        }

        /// <summary>The members tab of the dialog, shown and loaded.</summary>
        private static GuildMembersListMediator Members(DialogGuildsMediator dialog)
        {
            // Clicking the tab starts the members loading. The list is used only once its view
            // model is ready, and two more frames let its rows appear.
            Click(Field<DialogGuildsTab>(dialog, "_membersTab").Button);
            GuildMembersListMediator members = Field<GuildMembersListMediator>(dialog, "_members");
            Assert.True(EngineLoop.RunUntil(() => members.ViewModel.IsReady, 300));
            EngineLoop.RunFrames(2);
            return members;
        }

        /// <summary>The row's options button, then the button of the menu it opens that has the action given.</summary>
        private static void Pick(GuildMemberScrollElementMediator row, EGuildDialogAction action)
        {
            Click(Field<UIButton>(row, "_options"));
            // The action's enum value is used as the menu value id.
            Pick((int)action);
        }

        /// <summary>The button of the drop-down menu shown that has the value id given.</summary>
        private static void Pick(int id)
        {
            EngineLoop.RunFrame();
            DropDownButtonMediator menu = (DropDownButtonMediator)Object.FindObjectOfType(typeof(DropDownButtonMediator));
            // The menu's buttons are in the order of its ButtonValues, so the index of the value
            // with the given id picks the button to click.
            Click(menu.GetComponentsInChildren<ColoredButton>(true)[menu.ViewModel.ButtonValues.FindIndex(v => v.Id == id)]);
            EngineLoop.RunFrames(2);
        }

        private static GuildCreateMediator CreatePage(DialogGuildsMediator dialog, string name)
        {
            Click(dialog.CreateTab.Button);
            GuildCreateMediator create = Field<GuildCreateMediator>(dialog, "_create");
            // The name is set straight into the input's value, as if it had been typed.
            Field<UIInput>(create, "_nameInput").value = name;
            return create;
        }

        /// <summary>In "Knights" with the role given, the leave button of the guild page and the confirmation of the dialog it brings,
        /// whose text is the one given; the player's guild after it.</summary>
        private static Guild Leave(string text, string role, params string[] others)
        {
            using (InKnights(role, others))
            {
                // The info page must be ready before its leave button works. The confirmation's
                // text tells which of quit, disband or refusal the role led to.
                InfoPage info = Field<InfoPage>(Open(), "_info");
                Assert.True(EngineLoop.RunUntil(() => info.ViewModel.IsReady, 300));
                Click(Field<UIButton>(info, "_leaveGuildButton"));
                DialogYesNoMediator dialog = GUIManager.I.Dialog.Find<DialogYesNoMediator>();
                Assert.Equal(Locale.Get(text), Field<UILabel>(dialog, "mTextLabel").text);
                dialog.Confirm();
                EngineLoop.RunFrames(2);
                // Mine is read before the using block disposes the game.
                return Mine;
            }
        }

        /// <summary>A start whose guild house ended its construction a minute ago: its tick moves it on and the guild tutorial opens the guilds dialog.</summary>
        private static DialogGuildsMediator GuildTutorial(Boot game)
        {
            // Construction started 60 s before now with a duration of 10 s, so at start it ended
            // 50 s ago. The house's tick moves it on, which opens the guild tutorial.
            game.Server.Players.Single().State = JObject.Parse("{map:{last_item_id:1, item_type_index:{guild_house:{'1':true}}, archipelagos:{archipelago_1:{'1':true}}, items:{'1':{item_id:1, "
                + "type_id:'guild_house', state:{state_id:0, start_time:" + (System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 60000) + ", duration:10000}, rotation:0, coords:{x:4, y:4}}}}}");
            game.Start();
            Assert.True(EngineLoop.RunUntil(() => GUIManager.I.Dialog.Find<DialogGuildsMediator>() != null, 600));
            return GUIManager.I.Dialog.Find<DialogGuildsMediator>();
        }

        [Fact]
        public void TheGuildsDialogOpensOnSearchAndAsksTheDirectory()
        {
            using (Boot game = new Boot())
            {
                // A player with no guild sees the Join content, and the dialog requests
                // app/guild_search on its own.
                Assert.Equal(DialogGuildsViewModel.EContentCases.Join, Open().ViewModel.ContentCases);
                Assert.True(EngineLoop.RunUntil(() => Locator.GlobalModel.Guild.GuildHouse.GuildSearchFinished, 300));
                Assert.Contains(game.Server.Requests, r => r.Route == "app/guild_search");
            }
        }

        [Fact]
        public void ASearchByNameListsTheGuildsTheServerHolds()
        {
            using (Boot game = new Boot())
            {
                Knights(game);
                GuildSearchMediator search = Field<GuildSearchMediator>(Open(), "_search");
                // The lower-case fragment kni is enough for the server to return Knights as the
                // only result.
                Field<UIInput>(search, "_inputLabel").value = "kni";
                search.OnSearch();
                GuildHouse house = Locator.GlobalModel.Guild.GuildHouse;
                Assert.True(EngineLoop.RunUntil(() => house.GuildSearchFinished, 300));
                Assert.Equal("Knights", house.GuildSearchResults.Values.Single().Name);
            }
        }

        [Fact]
        public void ASearchThatFindsNothingShowsNoRow()
        {
            using (Boot game = new Boot())
            {
                Knights(game);
                GuildSearchMediator search = Field<GuildSearchMediator>(Open(), "_search");
                GuildHouse house = Locator.GlobalModel.Guild.GuildHouse;
                // The dialog's own first search must have finished with Knights listed before the
                // new search is sent. Otherwise an empty result could come from that first search
                // instead of from the search for dragons.
                Assert.True(EngineLoop.RunUntil(() => house.GuildSearchFinished && house.GuildSearchResults.Count > 0, 300));
                Field<UIInput>(search, "_inputLabel").value = "dragons";
                search.OnSearch();
                Assert.True(EngineLoop.RunUntil(() => house.GuildSearchFinished && house.GuildSearchResults.Count == 0, 300));
                EngineLoop.RunFrames(2);
                Assert.Empty(search.GetComponentsInChildren<GuildScrollElementMediator>());
            }
        }

        [Fact]
        public void TheTopListHoldsTheGuildsTheServerHolds()
        {
            using (Boot game = new Boot())
            {
                Knights(game);
                Locator.Container.Use<IGuildService>().GetGuildsTop();
                GuildModel model = Locator.GlobalModel.Guild;
                Assert.True(EngineLoop.RunUntil(() => model.IsGlobalTopReady, 300));
                Assert.Equal("Knights", model.GuildsGlobalTop.Values.Single().Name);
            }
        }

        [Fact]
        public void TheGuildHouseBoughtForTheMapOpensTheGuildsDialogFromItsScreen()
        {
            using (new Boot())
            {
                var coords = new System.Collections.Generic.Dictionary<string, object> { { "x", 10 }, { "y", 12 } };
                // The guild house is bought through the shared controller's buy_map_item action at
                // (10, 12) on archipelago_1, paid without real balance. OnAction returns true for
                // the accepted purchase.
                Assert.True(Locator.SharedController.OnAction("buy_map_item", new System.Collections.Generic.Dictionary<string, object>
                    { { "type_id", "guild_house" }, { "coords", coords }, { "rotation", 0 }, { "buy_for_real_balance", false }, { "archipelago_id", "archipelago_1" } }));
                int id = Locator.GlobalModel.MapProxy.GetMapObjectsOfMapItemType("guild_house").Single();
                // The tap at (11.5, 13.5) hits the new house and opens its screen, whose guilds
                // button opens the dialog.
                Tap(new Vector3(11.5f, 2, 13.5f));
                Field<LabeledButton>(GUIManager.I.Screen.Current, "mGuildsButton").Button.OnClick();
                Assert.NotNull(GUIManager.I.Dialog.Find<DialogGuildsMediator>());
            }
        }

        [Fact]
        public void AGuildmatesHelpRequestShowsInTheChatAndIsAnsweredFromTheStorage()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer me = game.Server.Players.Single();
                // The player has 3 food, and u1's chat request asks for 100. Pressing help gives
                // one unit, which leaves 2 food and a given amount of 1 in the request.
                me.State["player"] = JObject.Parse("{resources:{food:3}}");
                me.State["guild"] = JObject.Parse("{guild_id:'g1', name:'Knights', level:3, guild_members:{'" + me.Uid + "':{guild_role:'GuildMember'}, u1:{guild_role:'Head', help_request_id:1}}, "
                    + "chat:{messages:{'1':{'$metaType':'HelpRequestMessage', id:1, lifetime:{creation_time:0, can_expire:false, duration:0}, "
                    + "help_request:{requester_id:'u1', resource_def_type_id:'food', given_amount:0, requested_amount:100, assigned_amount:0, helped_users_ids:[]}}}}}");
                game.Start();
                GUIManager.I.Dialog.CloseAll();
                Click(((ScreenMainMediator)GUIManager.I.Screen.Current).GuildChatButton.Button);
                EngineLoop.RunFrames(2);
                var line = (Guilds.HelpRequestMessageView)Object.FindObjectOfType(typeof(Guilds.HelpRequestMessageView));
                Assert.Equal("food_icon", line.RecourceIconName);
                Field<UnityEngine.UI.Button>(line, "btnHelp").onClick.Invoke();
                EngineLoop.RunFrames(2);
                Assert.Equal(2, Locator.GlobalModel.PlayerModel.Resources.Get("food"));
                Assert.Equal(1, ((Guilds.Models.Messages.Chat.HelpRequestMessage)Locator.GlobalModel.Guild.Chat.ChatMessages.Values.Single()).HelpRequest.GivenAmount);
            }
        }

        [Fact]
        public void WithoutTheCreationCostTheGuildIsRefused()
        {
            using (new Boot())
            {
                // A new player lacks the creation cost. No guild is created, and a yes/no dialog
                // comes to the front instead.
                Click(Field<UIButton>(CreatePage(Open(), "Dragons"), "_createButton"));
                EngineLoop.RunFrames(2);
                Assert.Null(Mine);
                Assert.IsType<DialogYesNoMediator>(GUIManager.I.Dialog.Current);
            }
        }

        [Fact]
        public void WithTheCreationCostTheGuildIsCreatedAndShown()
        {
            using (Boot game = new Boot())
            {
                // 1500 game balance covers the creation, which takes 1000. The creator becomes the
                // only member, as Head, and the dialog switches to the Info content.
                game.Server.Players.Single().State["player"] = JObject.Parse("{game_balance:1500}");
                game.Start();
                DialogGuildsMediator dialog = Open();
                long gold = Locator.GlobalModel.PlayerModel.GameBalance;
                Click(Field<UIButton>(CreatePage(dialog, "Dragons"), "_createButton"));
                EngineLoop.RunFrames(2);
                Assert.Equal("Dragons", Mine.Name);
                Assert.Equal(GuildRole.Head, Mine.GuildMembers.Values.Single().GuildRole);
                Assert.Equal(gold - 1000, Locator.GlobalModel.PlayerModel.GameBalance);
                Assert.Equal(DialogGuildsViewModel.EContentCases.Info, dialog.ViewModel.ContentCases);
            }
        }

        [Fact]
        public void JoiningAnOpenGuildFoundInSearchEntersIt()
        {
            using (Boot game = new Boot())
            {
                Knights(game);
                DialogGuildsMediator dialog = Open();
                GuildHouse house = Locator.GlobalModel.Guild.GuildHouse;
                Assert.True(EngineLoop.RunUntil(() => house.GuildSearchFinished && house.GuildSearchResults.Count > 0, 300));
                // The search result is put into the view model by hand to show the result page,
                // and that page's edit button is the one clicked to join.
                dialog.ViewModel.GuildInfo = house.GuildSearchResults.Values.Single();
                dialog.ViewModel.ContentCases = DialogGuildsViewModel.EContentCases.SearchResult;
                EngineLoop.RunFrames(2);
                Click(Field<UIButton>(Field<InfoPage>(dialog, "_info"), "_editGuildButton"));
                EngineLoop.RunFrames(5);
                Assert.Equal("g1", Mine.GuildId.ToString());
                // The two members of Knights plus the player make 3.
                Assert.Equal(3, Mine.GuildMembers.Count);
            }
        }

        /// <summary>
        /// Leaving as a member after the confirmation leaves the player in no guild.
        /// </summary>
        [Fact] public void AMemberLeavesTheGuildAfterTheConfirmation() => Assert.Null(Leave("sure_want_quit_guild", "GuildMember", "GuildMember"));
        /// <summary>
        /// A Head who is the only member disbands the guild.
        /// </summary>
        [Fact] public void TheHeadAloneDisbandsTheGuild() => Assert.Null(Leave("sure_want_destroy_guild", "Head"));
        /// <summary>
        /// A Head with another member gets the not-empty refusal text, and the guild keeps both
        /// members.
        /// </summary>
        [Fact] public void TheHeadOfAGuildWithMembersMayNotLeaveIt() => Assert.Equal(2, Leave("error_guild_is_not_empty_text", "Head", "GuildMember").GuildMembers.Count);

        [Fact]
        public void AChatLineIsSentAsAGuildCommandAndShownInTheChat()
        {
            using (InKnights("GuildMember", "GuildMember"))
            {
                Click(((ScreenMainMediator)GUIManager.I.Screen.Current).GuildChatButton.Button);
                EngineLoop.RunFrames(2);
                ChatScreen chat = (ChatScreen)GUIManager.I.Screen.Current;
                Field<UIInput>(chat, "input").value = "Hello";
                Field<UnityEngine.UI.Button>(chat, "btnSend").onClick.Invoke();
                EngineLoop.RunFrames(2);
                // The sent line is the very object held in the guild chat model, and it is the
                // only child of the chat's content.
                TextMessage line = (TextMessage)chat.ViewModel.Messages.Single();
                Assert.Equal("Hello", line.Text);
                Assert.Same(line, Locator.GlobalModel.Guild.Chat.ChatMessages.Values.Single());
                Assert.Equal(1, Field<Transform>(chat, "content").childCount);
            }
        }

        [Fact]
        public void TheMembersTabOfTheOwnGuildListsItsMembers()
        {
            using (InKnights("Head", "GuildMember"))
            {
                GuildMembersListMediator members = Members(Open());
                Assert.Equal(2, Field<UIGrid>(members, "Grid").GetComponentsInChildren<GuildMemberScrollElementMediator>().Length);
            }
        }

        [Fact]
        public void TheHeadsMemberMenuOffersMuteKickAndRoleAndEachReachesTheServer()
        {
            using (Boot game = InKnights("Head", "GuildMember"))
            {
                // Of the two rows, only the other member's has options enabled, so Single picks
                // that row.
                GuildMemberScrollElementMediator row = Members(Open()).GetComponentsInChildren<GuildMemberScrollElementMediator>().Single(r => r.ViewModel.OptionsEnabled);
                string uid = row.ViewModel.Mem.UserInfo.UserId.ToString();
                Pick(row, EGuildDialogAction.MUTE);
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                Pick(row, EGuildDialogAction.CHANGE_ROLE);
                Click(Field<UIButton>(GUIManager.I.Dialog.Find<DialogGuildRoleMediator>(), "_elderButton"));
                Pick(row, EGuildDialogAction.EXCLUDE);
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                // The player who booted was created before the other members, so its batches
                // belong to the first server player.
                Server.ServerPlayer player = game.Server.Players.First();
                // Each of mute, role change and kick has to appear in a batch, and the kicked
                // member is already gone from the local guild.
                foreach (string command in new[] { "guild_update_mute", "guild_assign_new_role", "guild_kick" })
                    Assert.True(EngineLoop.RunUntil(() => player.Batches.Any(b => b.ToString().Contains(command)), 600), command);
                Assert.False(Mine.GuildMembers.ContainsKey(new UserId(uid)));
            }
        }

        [Fact]
        public void TheHeadPostsAnAnnouncementThatIsShownAndDeletesIt()
        {
            using (InKnights("Head"))
            {
                DialogGuildsMediator dialog = Open();
                Click(Field<DialogGuildsTab>(dialog, "_eventsTab").Button);
                GuildEventsMediator events = Field<GuildEventsMediator>(dialog, "_events");
                GuildEventInputMediator input = events.GetComponentInChildren<GuildEventInputMediator>();
                Field<UIInput>(input, "_inputLabel").value = "Feast at noon";
                Click(Field<UIButton>(input, "_enterButton"));
                EngineLoop.RunFrames(2);
                GuildEventScrollElementMediator row = events.GetComponentsInChildren<GuildEventScrollElementMediator>().Single();
                Assert.Equal("Feast at noon", Field<UILabel>(row, "_eventLabel").text);
                // Tapping the announcement opens a drop-down whose value 0 deletes it. Both the
                // model's announcements and the rows on the page end up empty.
                Field<UIEventListener>(row, "_eventListener").onClick(row.gameObject);
                Pick(0);
                Assert.Empty(Mine.GuildHouse.Announcements);
                Assert.Empty(events.GetComponentsInChildren<GuildEventScrollElementMediator>());
            }
        }

        [Fact]
        public void AnEmblemColourIsChosenFromTheColourMenu()
        {
            using (new Boot())
            {
                DialogGuildsMediator dialog = Open();
                Click(Field<UIButton>(CreatePage(dialog, "Dragons"), "_emblemEditButton"));
                EngineLoop.RunFrames(2);
                GuildEmblemMediator emblem = Field<GuildEmblemMediator>(dialog, "_emblem");
                Click(Field<UIButton>(emblem, "_backgroundColorButton"));
                EngineLoop.RunFrames(2);
                // The colour behind _button4 becomes the emblem's background colour, which is
                // compared as a Color32.
                Click(Field<UIButton>(Object.FindObjectOfType(typeof(GuildEmblemColorsDropDownDialogMediator)), "_button4"));
                EngineLoop.RunFrames(2);
                Assert.Equal(new Color32(0x69, 0xbb, 0x73, 0xff), (Color32)emblem.ViewModel.Emblem.Background.Color);
            }
        }

        [Fact]
        public void AHelpRequestForFoodThatCostsNothingIsAskedFromTheHelpDialog()
        {
            using (Boot game = InKnights("GuildMember", "Head"))
            {
                for (IView front = GUIManager.I.Dialog.Current; front != null; front = GUIManager.I.Dialog.Current)
                    front.Close();
                // As the guild house screen's help button opens it (the dialog's classes are internal).
                System.Type type = typeof(GuiManager).Assembly.GetType("DorraLin.DragonLands.Guild.HelpRequest.HelpRequestMediator");
                // The arguments null, null, ShowMethod.Queued and null fill the parameters of
                // ShowDialog, which is invoked on GuiManager.I with the found type.
                Component help = (Component)typeof(GuiManager).GetMethod("ShowDialog").MakeGenericMethod(type).Invoke(GuiManager.I, new object[] { null, null, ShowMethod.Queued, null });
                EngineLoop.RunFrames(2);
                // Food's row asks for 100 (energy's for 10).
                MonoBehaviour food = help.GetComponentsInChildren<MonoBehaviour>().Single(c => c.GetType().Name == "HelpRequestItemMediator" && Field<UILabel>(c, "_countLabel").text == "100");
                Click(Field<UIButton>(food, "_requestButton"));
                // The player's member entry gets a help request id at once, while the command
                // still has to reach the server.
                Assert.True(Mine.GuildMembers[Locator.GlobalModel.Guild.PlayerId].HelpRequestId > 0);
                Assert.True(EngineLoop.RunUntil(() => game.Server.Players.First().Batches.Any(b => b.ToString().Contains("guild_send_help_request")), 600));
            }
        }

        [Fact]
        public void ReadingTheChatAndIncomingTabsClearsTheirCounters()
        {
            using (Boot game = new Boot())
            {
                Server.ServerPlayer player = game.Server.Players.Single();
                // Two text messages and two pending entry requests give both counters 2 when the
                // game starts.
                player.State["guild"] = JObject.Parse("{guild_id:'g1', name:'Knights', level:3, guild_members:{'" + player.Uid + "':{guild_role:'Head'}}, chat:{messages:{"
                    + "'101':{$metaType:'TextMessage', id:101, text:'Hi'}, '102':{$metaType:'TextMessage', id:102, text:'Ho'},"
                    + "'103':{$metaType:'EntryRequestMessage', id:103, entry_request:{state:'Pending'}}, '104':{$metaType:'EntryRequestMessage', id:104, entry_request:{state:'Pending'}}}}}");
                game.Start();
                GuildChat.IChatCounterService counter = Locator.Container.Use<GuildChat.IChatCounterService>();
                Assert.Equal(new[] { 2, 2 }, new[] { counter.CountNewChatMessage, counter.CountNewIncomingMessage });
                Click(((ScreenMainMediator)GUIManager.I.Screen.Current).GuildChatButton.Button);
                EngineLoop.RunFrames(2);
                ChatScreen chat = (ChatScreen)GUIManager.I.Screen.Current;
                UnityEngine.UI.Text chatCount = Field<UnityEngine.UI.Text>(chat, "newChatLabel"), incomingCount = Field<UnityEngine.UI.Text>(chat, "newIncomingLabel");
                // Opening the chat reads the chat tab, so its label empties while incoming still
                // shows 2. Switching to the incoming tab clears that label too.
                Assert.Equal(new[] { "", "2" }, new[] { chatCount.text, incomingCount.text });
                chat.btnIncomingTab.isOn = true;
                EngineLoop.RunFrames(2);
                Assert.Equal(new[] { "", "" }, new[] { chatCount.text, incomingCount.text });
            }
        }

        // Each step: the hint's text, the button pointed at takes input (the one before no more), pressed; at the end the GUI and the map
        // take input again. The skip button asks, and yes stops the tutorial.
        [Fact]
        public void AGuildHouseWhoseConstructionEndsRunsTheGuildTutorialToItsEndOrItsSkip()
        {
            // Log messages are collected so the tutorial's finish and skip events can be found.
            // The handler is removed in finally so later tests do not add to this list.
            var log = new System.Collections.Generic.List<string>();
            Application.LogCallback onLog = (message, trace, type) => log.Add(message);
            Application.logMessageReceived += onLog;
            try
            {
                using (Boot game = new Boot())
                {
                    DialogGuildsMediator guilds = GuildTutorial(game);
                    TutorGUI tutor = GUIManager.I.TutorGUI;
                    DialogTutorialInfoMediator hint = tutor.mContainer.GetComponentInChildren<DialogTutorialInfoMediator>();
                    Component last = guilds.CloseButton;
                    // Step checks the hint's text and that only the current button takes input,
                    // then presses it. The guilds dialog's close button starts as last, so it must
                    // be blocked at step 1 before it becomes step 2's button.
                    void Step(int n, Component button, System.Action press)
                    {
                        Assert.Equal(Locale.Get("guild_tutor_step_" + n), Field<UILabel>(hint, "mTextLabel").text);
                        Assert.True(tutor.IsTutorialEnabled(button.gameObject));
                        Assert.False(tutor.IsTutorialEnabled(last.gameObject));
                        last = button;
                        press();
                        EngineLoop.RunFrame();
                    }
                    Step(1, guilds.CreateTab, () => Click(guilds.CreateTab.Button));
                    Step(2, guilds.CloseButton, () => Click(guilds.CloseButton));
                    LabeledButton chatButton = ((ScreenMainMediator)GUIManager.I.Screen.Current).GuildChatButton;
                    Step(3, chatButton, () => Click(chatButton.Button));
                    ChatScreen chat = (ChatScreen)GUIManager.I.Screen.Current;
                    Step(4, chat.btnIncomingTab, () => chat.btnIncomingTab.isOn = true);
                    Step(5, chat.btnClose, () => chat.btnClose.onClick.Invoke());
                    // After step 5 the hint hides, and the NPC dialog's button is the one enabled;
                    // clicking it logs tutorial_finish.
                    DialogQuestNpcMediator npc = GUIManager.I.Dialog.Find<DialogQuestNpcMediator>();
                    Assert.False(hint.gameObject.activeSelf);
                    Assert.True(tutor.IsTutorialEnabled(npc.mButton.gameObject));
                    Click(npc.mButton);
                    Assert.Contains(log, l => l.Contains("tutorial_finish"));
                    Assert.False(tutor.HasRestrictions);
                    // With the restrictions lifted, both GUI input kinds are allowed again, and a
                    // tap on the house at (5.5, 5.5) opens its screen.
                    Assert.Equal(ScreenInput.Ngui | ScreenInput.Ugui, GUIManager.I.AllowedInput);
                    Tap(new Vector3(5.5f, 2, 5.5f));
                    Assert.IsType<ScreenGuildHouseMediator>(GUIManager.I.Screen.Current);

                    // A second start runs the tutorial again. Its skip button asks first, and
                    // confirming logs a skip at step_1, leaves the scenario not ready and closes
                    // the guilds dialog.
                    GuildTutorial(game);
                    Click(GUIManager.I.TutorGUI.mContainer.GetComponentInChildren<ColoredButton>());
                    GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                    Assert.Contains(log, l => l.Contains("params=[skip, tutorial_guild, step_1]"));
                    Assert.False(Locator.Container.Use<IScenarioService>().ScenarioIsReady(typeof(GuildTutorialScenario)));
                    Assert.Null(GUIManager.I.Dialog.Find<DialogGuildsMediator>());
                }
            }
            finally { Application.logMessageReceived -= onLog; }
        }

        // Skipped on the chat screen (step 4), the tutorial gives the map's drag back: the guild house's move button lets it be dragged.
        [Fact]
        public void TheGuildTutorialSkippedOnTheChatScreenLetsABuildingBeDraggedAgain()
        {
            using (Boot game = new Boot())
            {
                // Steps 1 to 3 are pressed without checks. The tutorial is then skipped while the
                // chat screen is in front, and the chat is closed.
                DialogGuildsMediator guilds = GuildTutorial(game);
                Click(guilds.CreateTab.Button);
                Click(guilds.CloseButton);
                EngineLoop.RunFrame();
                Click(((ScreenMainMediator)GUIManager.I.Screen.Current).GuildChatButton.Button);
                EngineLoop.RunFrame();
                ChatScreen chat = (ChatScreen)GUIManager.I.Screen.Current;
                Click(GUIManager.I.TutorGUI.mContainer.GetComponentInChildren<ColoredButton>());
                GUIManager.I.Dialog.Find<DialogYesNoMediator>().Confirm();
                chat.btnClose.onClick.Invoke();
                EngineLoop.RunFrame();
                Tap(new Vector3(5.5f, 2, 5.5f));
                var house = (ScreenGuildHouseMediator)GUIManager.I.Screen.Current;
                // In move mode, a press at (5, 0, 5), a drag to (11, 0, 13) and a release give
                // house 1 the target position (10, 0, 12), which shows the map accepts drags
                // again.
                EventDelegate.Execute(Field<LabeledButton>(house, "mMoveButton").Button.onClick);
                EngineLoop.RunFrame();
                Touch("OnPress", 0, new Vector3(5, 0, 5), true);
                EngineLoop.RunFrame();
                Touch("OnDrag", 0, new Vector3(11, 0, 13), Vector2.zero);
                EngineLoop.RunFrame();
                Touch("OnPress", 0, new Vector3(11, 0, 13), false);
                EngineLoop.RunFrame();
                Assert.Equal(new Vector3(10, 0, 12), ((IMapObjectView)Locator.Container.Use<IMapView>().GetView(1)).TargetModelPosition);
            }
        }
    }
}
