/*
 * Runs the dragon list book. It creates the book from a prefab, fills each spread with two list
 * pages of dragon IDs from the view model, and changes spread on swipe, list buttons, filter or
 * toggle changes. Navigation first moves the view model's page index, then FlipTo rebuilds the
 * page contents for that index and either sets them instantly or animates a turn. The book's
 * OnFlipChangeState disables the toggle and filter while a page turns, and handlers return early
 * while Book.IsFlipping. Clicking a dragon opens the info dialog on the same book and passes this
 * mediator so that dialog can return here.
 */
using System.Collections.Generic;
using Assets.Scripts.Events;
using Assets.Scripts.GameData.ViewModels;
using UnityEngine;

/// <summary>
/// Mediator for DialogDragonToken
/// </summary>

[Mediator3D]
public class DialogDragonTokenMediator : GuiMediatorBaseViewModel<DialogDragonTokenViewModel>
{
    [SerializeField] private Transform pivotBook;
    [SerializeField] private BookMediator bookPrefab;

    //filter component
    [SerializeField] private UILabel labelPageIndex;
    [SerializeField] private ElementsFilterMediator filterMediator;
    [SerializeField] private UIToggle toggleShowAllDragons;

    [SerializeField] private UIButton buttonListLeft;
    [SerializeField] private UIButton buttonListRight;
    [SerializeField] private BoxCollider dragger;
    [SerializeField] private BookInputManager inputManager;
    [SerializeField] private DragonListPageContent listPageContentPrefab;

    /// <summary>
    /// Created in CreateBook and destroyed in OnDispose; Init must run first because every other
    /// method dereferences it.
    /// </summary>
    public BookMediator Book { get; set; }

    /// <summary>
    /// Makes the first ChangeShowAllTokens call that gets past the flipping check do nothing; only
    /// later calls invert the setting.
    /// </summary>
    private bool toggleStartEvent = false;

    public void Init()
    {
        CreateBook();
        // The first spread is set instantly, so the direction argument is unused here.
        FlipTo(false, true);
        Book.SetActiveBookMark(true);
        // Removed in OnDispose; toggles input off during turns and back on afterwards.
        Book.OnFlipChangeState += SetEnableInput;

        mEvents.Map(filterMediator.onChange, OnFilterChanged);
        filterMediator.Init(ViewModel.ElementsFilter);
        // The initial value is assigned before the onChange handler is added below.
        toggleShowAllDragons.value = ViewModel.ShowOnlyExistDragons;
        toggleShowAllDragons.onChange.Add(new EventDelegate(ChangeShowAllTokens));
        buttonListLeft.isEnabled = ViewModel.ShowLeftListButton;
        buttonListRight.isEnabled = ViewModel.ShowRightListButton;

        // Aligns the drag collider with the filter widget once its contents exist.
        UpdateDraggerHeight();
        inputManager.OnSwipe += TryFlip;
    }

    public void FlipToDragonID(string dragonID, bool flipDirection)
    {
        ViewModel.OpenPageOnDragonID(dragonID);
        FlipToCurrentContent(flipDirection);
    }

    public void SelectDragon(string dragonID)
    {
        ViewModel.SelectDragon(dragonID);
    }

    public void OpenToDragonID(string dragonID)
    {
        ViewModel.OpenPageOnDragonID(dragonID);
        // Jumps without animation and, unlike FlipToCurrentContent, leaves the bookmark as it is.
        FlipTo(true, true);
    }

    public void FlipToCurrentContent(bool flipDirection)
    {
        FlipTo(flipDirection);
        // Re-shows the bookmark that the info dialog hides.
        Book.SetActiveBookMark(true);
    }

    public void TryListLeft()
    {
        TryFlip(false);
    }

    public void TryListRight()
    {
        TryFlip(true);
    }

    public void ChangeShowAllTokens()
    {
        if (Book.IsFlipping)
            return;

        // The first call only sets the flag, so one toggle event is swallowed before the persisted
        // setting starts changing.
        if (!toggleStartEvent)
        {
            toggleStartEvent = true;
            return;
        }
        ViewModel.ShowOnlyExistDragons = !ViewModel.ShowOnlyExistDragons;
    }

    protected override void PrepareBindings()
    {
        base.PrepareBindings();
        // Whenever the view model announces FilteredDragonsViewSpreads (after SetFilter or a
        // ShowOnlyExistDragons change), the book turns forward to the spread at the view model's
        // current index.
        this.BindValueFromViewModelToView(ChangeSpreadModel, model => model.FilteredDragonsViewSpreads);
        this.BindValueFromViewModelToView(showButton => { buttonListLeft.isEnabled = showButton; }, model => model.ShowLeftListButton);
        this.BindValueFromViewModelToView(showButton => { buttonListRight.isEnabled = showButton; }, model => model.ShowRightListButton);
    }

    private void FlipTo(bool direction, bool fast = false)
    {
        // The left page gets the current spread's leftPageData and the right page its
        // rightPageData.
        var leftPageData = CreatePageContent(ViewModel.GetfilteredDragonsViewSpreads(false), true);
        var rightPageData = CreatePageContent(ViewModel.GetfilteredDragonsViewSpreads(true), false);
        var spread = new BookSpreadViewModel(leftPageData.GetComponent<PageContent>(), rightPageData.GetComponent<PageContent>());
        
        if (fast)
            Book.SetView(spread);
        else
            Book.Flip(spread, direction);

        // The page label updates on both paths, including the initial fast set.
        UpdateLabelPageIndex();
    }

    private void TryFlip(BookInputManager.Direction direction)
    {
        // A Right swipe maps to false (previous spread) and any other direction to true (next
        // spread).
        var listDirection = direction == BookInputManager.Direction.Right ? false : true;
        TryFlip(listDirection);
    }

    private void ChangeSpreadModel(List<SpreadViewModel> spread)
    {
        FlipToCurrentContent(true);
    }

    private void TryFlip(bool listDirection)
    {
        if (Book.IsFlipping)
            return;

        // The view model changes its index only when a neighbouring spread exists; at index 0 a
        // backward request returns false and nothing is rebuilt.
        var result = ViewModel.TryFlip(listDirection);
        if (!result)
            return;

        FlipToCurrentContent(listDirection);
    }

    private void OnFilterChanged()
    {
        if(Book.IsFlipping)
            return;
        ViewModel.SetFilter(filterMediator.SelectedElement);
    }

    private DragonListPageContent CreatePageContent(List<string> dragonsID, bool isLeftPage)
    {
        var viewModelPageContent = ViewModel.CreatePageContent(gameObject, listPageContentPrefab.gameObject, dragonsID, isLeftPage);
        // These handlers are removed in Unsubscribe when the page content reports its destruction,
        // so discarded pages stop raising clicks here.
        viewModelPageContent.OnDragonClick += ShowDragonTokenInfoMediator;
        viewModelPageContent.OnDestroyElement += Unsubscribe;
        return viewModelPageContent;
    }

    private void CreateBook()
    {
        // Parenting to the pivot with zeroed local values copies the pivot's pose. Reparenting to
        // this object's parent then keeps that world pose, because Unity's parent setter preserves
        // world position, and moves the book outside this dialog's hierarchy.
        Book = (BookMediator)Instantiate(bookPrefab);
        Book.Init();
        var bookTransform = Book.transform;
        bookTransform.parent = pivotBook;
        bookTransform.localPosition = Vector3.zero;
        bookTransform.localRotation = Quaternion.identity;
        bookTransform.localScale = Vector3.one;

        bookTransform.parent = transform.parent;
    }

    private void UpdateLabelPageIndex()
    {
        labelPageIndex.text = ViewModel.CurrentPageIndexTextLabel;
    }

    private void SetEnableInput(bool completeFlip)
    {
        // completeFlip is false while a page turns, so the toggle and filter accept input only
        // between turns.
        toggleShowAllDragons.enabled = completeFlip;
        filterMediator.SetActiveInput(completeFlip);
    }

    #region Mediators

    private void ShowDragonTokenInfoMediator(string dragonID)
    {
        if(Book.IsFlipping)
            return;
        // Passes this mediator and the shared book so the info dialog can flip the same book and
        // later return here.
        ViewModel.ShowDragonTokenInfoMediator(dragonID, Book, this);
    }

    private void Unsubscribe(DragonListPageContent obj)
    {
        obj.OnDestroyElement -= Unsubscribe;
        obj.OnDragonClick -= ShowDragonTokenInfoMediator;
    }

    #endregion

    public override ViewType ViewType { get { return ViewType.Dialog; } }

    protected override void OnDispose()
    {
        base.OnDispose();
        Book.OnFlipChangeState -= SetEnableInput;
        // The book is not a child of this dialog after CreateBook, so it has to be destroyed
        // explicitly.
        Destroy(Book.gameObject);
        inputManager.OnSwipe -= TryFlip;
    }

    private void UpdateDraggerHeight()
    {
        // Only the y of the collider size and of its local position are taken from the filter
        // widget bounds; x and z stay unchanged.
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(filterMediator.transform);

        var newDraggerSize = dragger.size;
        newDraggerSize.y = bounds.size.y;

        var newDraggerCenter = dragger.transform.localPosition;
        newDraggerCenter.y = bounds.center.y;

        dragger.size = newDraggerSize;
        dragger.transform.localPosition = newDraggerCenter;
    }
}
