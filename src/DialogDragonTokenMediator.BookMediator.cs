/*
 * Drives a two-page book made of two static pages and a turning page (listedPage) that animates
 * between spreads. SetView swaps in a spread instantly. Flip builds a spread for the turning
 * page's two faces, updates one static page at the start and fills the other when the turning page
 * reports completion. OnFlipChangeState fires false when a turn starts and true when it ends, and
 * IsFlipping comes from the turning page. Flip reads CurrentSpread, so SetView or an earlier Flip
 * must have set it.
 */
using System;
using UnityEngine;

/// <summary>
/// Mediator book with images 
/// </summary>
public class BookMediator : MonoBehaviour
{
    /// <summary>
    /// Raised with false when a turn starts and true when it completes; listeners use it to lock
    /// and unlock input.
    /// </summary>
    public event Action<bool> OnFlipChangeState;
    [SerializeField] private PageMediator leftPage;
    [SerializeField] private PageMediator rightPage;
    [SerializeField] private ListedPageMediator listedPage;
    [SerializeField] private GameObject bookmarkRoot;
    
    private BookSpreadViewModel CurrentSpread { get; set; }
    private BookSpreadViewModel NextSpread { get; set; }
    public bool IsFlipping { get { return listedPage.IsFlipping; } }

    public void Init()
    {
        listedPage.Init();
    }
    
    public void SetView(BookSpreadViewModel spread)
    {
        CurrentSpread = spread;
        leftPage.SetContent(spread.leftContent);
        rightPage.SetContent(spread.rightContent);
    }

    /// <summary>
    /// Make flip-like animation from CurrentSpread to next spread  
    /// </summary>
    /// <param name="nextSpread">Destination spread page content</param>
    /// <param name="listDirection">Flip direction. When listDirection = True, that CurrentSpread will change to nextSpread through left-to-right page flip, else right-to-left</param>
    public void Flip(BookSpreadViewModel nextSpread, bool listDirection)
    {
        if (IsFlipping) return;

        NextSpread = nextSpread;
        // Trace for listDirection true: the turning page gets the current right page and the next
        // left page, the right static page switches to the next right page at once, and the left
        // static page keeps the current left page. For false the sides mirror, and the left static
        // page switches at once.
        var left = listDirection ? CurrentSpread.leftContent : nextSpread.leftContent;
        var right = listDirection ? nextSpread.rightContent: CurrentSpread.rightContent;
        var listedRight = listDirection ? CurrentSpread.rightContent : nextSpread.rightContent;
        var listedLeft = listDirection ? nextSpread.leftContent : CurrentSpread.leftContent;

        // listedRight goes into the first constructor slot and listedLeft into the second.
        var listSpread = new BookSpreadViewModel(listedRight, listedLeft);

        StartList(listSpread, left, right, listDirection);
    }
    
    public void SetActiveBookMark(bool active)
    {
        NGUITools.SetActive(bookmarkRoot, active);
    }

    private void StartList(BookSpreadViewModel listedPageViewModel, PageContent leftPageContent, PageContent rightPageContent, bool listDirection)
    {
        listedPage.SetViewData(listedPageViewModel);
        // Subscribed per turn and removed in CompleteFlip, so each turn gets one completion call;
        // OnDestroy also removes it in case the book is destroyed mid-turn.
        listedPage.OnCompleteFlip += CompleteFlip;
        listedPage.StartList(listDirection);
        if (listDirection)
        {
            rightPage.SetContent(rightPageContent);
        }
        else
        {
            leftPage.SetContent(leftPageContent);
        }

        if(OnFlipChangeState != null)
            OnFlipChangeState(false);
    }

    private void CompleteFlip(bool right)
    {
        listedPage.OnCompleteFlip -= CompleteFlip;
        // Fills the static page StartList left untouched when the flag equals the turn direction:
        // true sets the left page and false the right, both from NextSpread.
        if (right)
            leftPage.SetContent(NextSpread.leftContent);
        else
            rightPage.SetContent(NextSpread.rightContent);
        CurrentSpread = NextSpread;
        // NextSpread is cleared and CurrentSpread becomes the source for the next Flip.
        NextSpread = null;

        if(OnFlipChangeState != null)
            OnFlipChangeState(true);
    }

    private void OnDestroy()
    {
        listedPage.OnCompleteFlip -= CompleteFlip;
    }
}
