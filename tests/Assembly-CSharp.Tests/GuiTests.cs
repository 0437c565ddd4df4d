/*
 * Checks single views of a booted game through their private widgets, which Widget reads by
 * reflection. The tests cover the yes/no dialog's text and buttons, the dragon book's list, and
 * the back button on the bare main screen.
 */
using System.Reflection;
using Xunit;

namespace AssemblyCSharp.Tests
{
    [Collection("SharedLogic")]
    public class GuiTests
    {
        private static T Widget<T>(object mediator, string field)
        {
            // Only non-public instance fields are searched. A wrong field name makes GetField
            // return null, and the GetValue call then throws.
            return (T)mediator.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(mediator);
        }

        [Fact]
        public void YesNoDialogShowsItsTextAndItsYesButtonConfirmsAndCloses()
        {
            using (new Boot())
            {
                bool confirmed = false, cancelled = false;
                // The callbacks only set flags, so the test can see that the yes button ran the
                // confirm action and not the cancel action.
                DialogYesNoMediator dialog = MarketController.CreateYesNoDialog(() => confirmed = true, () => cancelled = true, true);
                dialog.InitYesNo("title", "Sell the farm?");
                Assert.Same(dialog, GUIManager.I.Dialog.Find<DialogYesNoMediator>());
                Assert.Equal("Sell the farm?", Widget<UILabel>(dialog, "mTextLabel").text);

                EventDelegate.Execute(Widget<UIButton>(dialog, "mYesButton").onClick);
                Assert.True(confirmed);
                Assert.False(cancelled);
                Assert.Null(GUIManager.I.Dialog.Find<DialogYesNoMediator>());
            }
        }

        // The book lists every fighting dragon of the definitions (a model made from each, holding no perks).
        [Fact]
        public void TheDragonBookOpensOnTheDragonsOfTheDefinitions()
        {
            using (new Boot())
            {
                DialogDragonTokenMediator book = GUIManager.I.ShowDialog<DialogDragonTokenMediator>();
                book.Init();
                Assert.Equal(new[] { "dragon_fire" }, book.ViewModel.DragonsIDFiltered);
            }
        }

        [Fact]
        public void BackOnTheBareMainScreenAsksWhetherToLeaveTheGame()
        {
            using (new Boot())
            {
                GUIManager.I.Dialog.CloseAll();
                // With every dialog closed, the back button listener reports the input as handled.
                // The main screen stays and an exit question appears.
                Assert.True(((BackButtonListener)UnityEngine.Object.FindObjectOfType(typeof(BackButtonListener))).OnInputCatched());
                Assert.IsType<ScreenMainMediator>(GUIManager.I.Screen.Current);
                Assert.Equal(Locale.Get("exit_game_text"), Widget<UILabel>(GUIManager.I.Dialog.Find<DialogYesNoMediator>(), "mTextLabel").text);
            }
        }
    }
}
