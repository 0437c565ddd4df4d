/*
 * Shows one dragon's details as a book spread built from a left and a right page view, and lets
 * the user step through a list of dragon IDs by swipe or list buttons. Init stores the book, the
 * ID list and the list dialog it came from, builds the first spread, flips to it and subscribes to
 * swipes. OnDispose removes the swipe subscription. Each step asks the view model to move to a
 * neighbouring ID, builds fresh page views for it and passes them to Book.Flip. Closing either
 * shuts both dialogs, or shuts only this one and returns the list to the shown dragon.
 */
using System.Collections.Generic;
using Assets.Scripts.GameData.ViewModels;
using UnityEngine;

/// <summary>
/// Mediator for DialogDragonTokenInfo
/// </summary>
[Mediator3D]
public class DialogDragonTokenInfoMediator : GuiMediatorBaseViewModel<DialogDragonTokenInfoViewModel>, IBackButtonHandler
{
    [SerializeField] private UIButton buttonListLeft;
    [SerializeField] private UIButton buttonListRight;

    [SerializeField] private BookInputManager inputManager;
    [SerializeField] private DragonBookInfoLeftPageView leftPageContentPrefab;
    [SerializeField] private DragonBookInfoRightPageView rightPageContentPrefab;

    private BookMediator Book { get; set; }
    /// <summary>
    /// List dialog this one was opened from; CloseDragonInfo and OnPressBack call it without a null
    /// check, so both need Init to have received a non-null previousMediator.
    /// </summary>
    private DialogDragonTokenMediator prevMediator { get; set; }

    public void Init(string _dragon_type_id, List<string> dragonsID, BookMediator book, DialogDragonTokenMediator previousMediator = null)
    {
        Book = book;
        ViewModel.DragonsID = dragonsID;
        ViewModel.DragonID = _dragon_type_id;
        prevMediator = previousMediator;

        // Hides the bookmark while info pages are shown; the list dialog turns it back on in
        // FlipToCurrentContent.
        book.SetActiveBookMark(false);
        var leftPageObject = GuiManager.I.CreateView<DragonBookInfoLeftPageView>(gameObject, leftPageContentPrefab.gameObject);
        leftPageObject.Init(_dragon_type_id);

        var rightPageObject = GuiManager.I.CreateView<DragonBookInfoRightPageView>(gameObject, rightPageContentPrefab.gameObject);
        rightPageObject.Init(_dragon_type_id);

        // The PageContent components of the two new views form the target spread, and the book
        // animates from whatever spread it currently shows.
        var spread = new BookSpreadViewModel(leftPageObject.GetComponent<PageContent>(), rightPageObject.GetComponent<PageContent>());
        book.Flip(spread, true);

        inputManager.OnSwipe += TryFlip;
    }

    public void CloseDragonInfo()
    {
        // Close requests are ignored while a page turn is animating.
        if(Book.IsFlipping)
            return;
        Close();
        prevMediator.Close();
    }

    public void OnPressBack()
    {
        if(Book.IsFlipping)
            return;
        Close();
        // The list flips back to the spread holding the dragon shown now, which may differ from
        // the one first opened if the user stepped through the list, and then publishes a
        // selection for it.
        prevMediator.FlipToDragonID(ViewModel.DragonID, false);
        prevMediator.SelectDragon(ViewModel.DragonID);
    }

    public void FlipForward()
    {
        TryFlip(true);
    }

    public void FlipReward()
    {
        TryFlip(false);
    }

    public void OnBackButton()
    {
        OnPressBack();
    }
    
    private void TryFlip(BookInputManager.Direction direction)
    {
        // A Right swipe maps to false (step back) and every other direction to true (step
        // forward), the same mapping the list dialog uses.
        var listDirection = direction == BookInputManager.Direction.Right ? false : true;
        TryFlip(listDirection);
    }

    private void TryFlip(bool direction)
    {
        if(Book.IsFlipping)
            return;
        
        // A false result means there is no neighbouring ID in that direction, so nothing is built.
        // The pages below read ViewModel.DragonID after this call.
        var result = ViewModel.TryFlipToNextDragonID(ViewModel.DragonID, direction);
        if (!result)
            return;
        
        var leftPageObject = GuiManager.I.CreateView<DragonBookInfoLeftPageView>(gameObject, leftPageContentPrefab.gameObject);
        leftPageObject.Init(ViewModel.DragonID);
        var rightPageObject = GuiManager.I.CreateView<DragonBookInfoRightPageView>(gameObject, rightPageContentPrefab.gameObject);
        rightPageObject.Init(ViewModel.DragonID);

        var nextSpread = new BookSpreadViewModel(leftPageObject.GetComponent<PageContent>(), rightPageObject.GetComponent<PageContent>());
        // The same bool drives both the ID step and the animation direction, so pages turn the way
        // the list moves.
        Book.Flip(nextSpread, direction);
    }

    public override ViewType ViewType { get { return ViewType.Dialog; } }

    protected override void OnDispose()
    {
        base.OnDispose();
        // Removes the handler added in Init so swipes stop reaching a disposed dialog.
        inputManager.OnSwipe -= TryFlip;
    }

    protected override void PrepareBindings()
    {
        base.PrepareBindings();
        // The list buttons' enabled state follows the view model's ShowLeftListButton and
        // ShowRightListButton flags.
        this.BindValueFromViewModelToView(showButton => { buttonListLeft.isEnabled = showButton; }, model => model.ShowLeftListButton);
        this.BindValueFromViewModelToView(showButton => { buttonListRight.isEnabled = showButton; }, model => model.ShowRightListButton);
    }
}
