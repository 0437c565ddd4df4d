/*
 * Tests the cross-promo flow in a booted game. Offers are pushed straight into the CrossPromo
 * service; the tests then check that the main screen's button appears, that the offers dialog
 * lists the offers, and that the accept button goes through its two steps. The task-complete
 * dialog is opened by reflection in the same way its caller would open it. Boot.Field reads the
 * mediators' private widgets, and Log captures the log line showing which URL was opened.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameData.ViewModels.CrossPromo;
using Assets.Scripts.Infrastracture.Services;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class PromoTests
    {
        /// <summary>
        /// Cast to the concrete CrossPromo because ReceiveStatus is called on that type.
        /// </summary>
        private static CrossPromo Promo
        {
            get { return (CrossPromo)Locator.Container.Use<ICrossPromo>(); }
        }

        private static UIButton PromoButton
        {
            // Finds the button by child name under the current screen's timed-buttons grid, so it
            // only resolves while the main screen is current.
            get { return Boot.Field<UIGrid>(GUIManager.I.Screen.Current, "mTimedButtonsGrid").transform.Find("CrossPromoButtonSource").GetComponent<UIButton>(); }
        }

        // The service's status reply: an hour left on each offer, counted from now.
        private static Offer[] Receive(params string[] titles)
        {
            // The timestamp is GetTime() integer-divided by 1000, which drops the remainder. The
            // captions supply the window title and the "Play" text that later tests expect.
            var status = new Status { Timestamp = TimeProvider.Instance.GetTime() / 1000, Captions = new Captions { OfferWindowTitle = "More games", TaskButtonOk = "Play" } };
            // Each link ends with its offer's title, so a logged URL shows which offer was opened.
            Offer[] offers = titles.Select(t => new Offer { OfferTitle = t, TimeLeft = 3600, Link = "http://other.example/" + t }).ToArray();
            Promo.ReceiveStatus(status, offers);
            return offers;
        }

        // The player closes the start's dialogs and taps the main screen's cross-promo button.
        private static IView OpenOffers()
        {
            GUIManager.I.Dialog.CloseAll();
            PromoButton.OnClick();
            // Two frames let the click open the dialog and set it up before Current is read.
            EngineLoop.RunFrame();
            EngineLoop.RunFrame();
            return GUIManager.I.Dialog.Current;
        }

        private static List<string> Log(System.Action action)
        {
            var log = new List<string>();
            Application.LogCallback onLog = (message, trace, type) => log.Add(message);
            Application.logMessageReceived += onLog;
            // The handler is removed in finally even if the action throws.
            try { action(); }
            finally { Application.logMessageReceived -= onLog; }
            return log;
        }

        [Fact]
        public void TheCrossPromoButtonShowsOnceOffersCameAndListsThem()
        {
            using (new Boot())
            {
                // The button stays hidden until some offers have been received.
                Assert.False(PromoButton.gameObject.activeSelf);
                Receive("dragons", "castles");
                EngineLoop.RunFrame();
                Assert.True(PromoButton.gameObject.activeSelf);

                IView dialog = OpenOffers();
                Assert.Equal("PromoOffersDialogMediator", dialog.GetType().Name);
                Assert.Equal("More games", Boot.Field<UILabel>(dialog, "_titleLabel").text);
                Component grid = Boot.Field<Component>(dialog, "_grid");
                // Passing true includes inactive children, so rows not yet shown still count. The
                // titles come out in the order the offers were received.
                Assert.Equal(new[] { "dragons", "castles" }, grid.GetComponentsInChildren<MonoBehaviour>(true)
                    .Where(c => c.GetType().Name == "PromoOfferElementMediator").Select(e => Boot.Field<UILabel>(e, "_titleLabel").text));
            }
        }

        [Fact]
        public void AcceptingAnOfferDisablesItsButtonUntilTheReplyAndThenItGoesToTheOtherGame()
        {
            using (new Boot())
            {
                Offer offer = Receive("dragons").Single();
                IView dialog = OpenOffers();
                ColoredButton accept = Boot.Field<Component>(dialog, "_grid").GetComponentsInChildren<ColoredButton>(true).Single();
                Assert.Equal(Locale.Get("cross_promo_accept"), accept.Text);

                accept.OnClick();
                // The button is disabled as soon as it is clicked and is enabled again only when
                // the reply arrives, within 100 frames.
                Assert.False(accept.isEnabled);
                Assert.True(EngineLoop.RunUntil(() => accept.isEnabled, 100));
                Assert.Equal(OfferStatus.Accepted, offer.Status);
                Assert.Equal(Locale.Get("cross_promo_go"), accept.Text);

                // The second click no longer accepts but opens the offer's link, and the button
                // stays enabled.
                Assert.Contains("Application.OpenURL: http://other.example/dragons", Log(accept.OnClick));
                Assert.True(accept.isEnabled);
            }
        }

        // Nothing in the game opens the task-complete dialog: the test opens it as its caller would.
        [Fact]
        public void TheTaskCompleteDialogsButtonGoesToTheOtherGame()
        {
            using (new Boot())
            {
                Offer offer = Receive("dragons").Single();
                GUIManager.I.Dialog.CloseAll();
                // The mediator type is looked up by name in the view model's assembly, and
                // ShowDialog is made generic over it.
                System.Type type = typeof(PromoTaskCompleteDialogViewModel).Assembly.GetType("Assets.Scripts.Gui.CrossPromo.PromoTaskCompleteDialogMediator");
                var dialog = (IView)typeof(GuiManager).GetMethod("ShowDialog").MakeGenericMethod(type).Invoke(GuiManager.I, new object[] { null, null, ShowMethod.Queued, null });
                ((PromoTaskCompleteDialogViewModel)type.GetProperty("ViewModel").GetValue(dialog)).Init(offer);
                EngineLoop.RunFrame();
                UIButton accept = Boot.Field<UIButton>(dialog, "_acceptButton");
                Assert.Equal("Play", accept.GetComponentInChildren<UILabel>().text);

                Assert.Contains("Application.OpenURL: http://other.example/dragons", Log(accept.OnClick));
                EngineLoop.RunFrame();
                // Accepting also closes the dialog, which is gone one frame later.
                Assert.Null(GUIManager.I.Dialog.Current);
            }
        }
    }
}
