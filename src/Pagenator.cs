using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Class, helped to carouseling things
/// </summary>
/// <typeparam name="T"></typeparam>
public class Pagenator<T>
{
    /// <summary>
    /// Handler of page change event
    /// </summary>
    public Action<int> OnPageChanged;
   
    private CarouselHandler<T> mCarouselHandler;
    private UILabel mCurrentPageLabel;
    /// <summary>
    /// -1 means no page is chosen yet. While it is -1, Reposition refreshes only the buttons and
    /// does not move the carousel.
    /// </summary>
    private int mCurpage = -1;
    private UIButton mLeftButton;
    private UIButton mRigntButton;
    private UIButton mStartButton;
    private UIButton mEndButton;
    private UILabel mPageLabel;
    private string mPageLabelTemplate;
    private T[] mItems;
    private T[] mAdditionalItems;
    private int mPageSize;
    private int mEndButtonsDelta;
    private bool mRoundChangePage;
    public bool mDisableButtons;
    public bool mHideButtons;
    private DisposeMap toDispose;

    /// <param name="_leftButton"></param>
    /// <param name="_rightButton"></param>
    /// <param name="_startButton"></param>
    /// <param name="_endButton"></param>
    /// <param name="_pageLabel"></param>
    /// <param name="_pageLabelTemplate"></param>
    /// <param name="_roundChangePage">if true, we can go back from 1 element</param>
    /// <param name="_disableButtons"></param>
    /// <param name="_hideButtons"></param>
    public Pagenator(UIButton _leftButton = null, UIButton _rightButton= null, UIButton _startButton = null, UIButton _endButton = null, UILabel _pageLabel = null, string _pageLabelTemplate = "", bool _roundChangePage=false, bool _disableButtons=true, bool _hideButtons=false)
    {
        ActiveButtons = true;
        mDisableButtons = _disableButtons;
        mHideButtons = _hideButtons;
        mRoundChangePage = _roundChangePage;
        mLeftButton = _leftButton;
        mRigntButton = _rightButton;
        mStartButton = _startButton;
        mEndButton = _endButton;
        mPageLabel = _pageLabel;
        mPageLabelTemplate = _pageLabelTemplate;
        toDispose = new DisposeMap();
        // Every button that is not null gets an Autoclicker, and each Autoclicker is kept in
        // toDispose so that Dispose can release it.
        ManageButtons();
    }

    public bool IsInitialized
    {
        get { return mItems!=null; }
    }

    private void ManageButtons()
    {
        CreateAutoclicker(mLeftButton, OnLeftClick);
        CreateAutoclicker(mRigntButton, OnRightClick);
        CreateAutoclicker(mStartButton, OnStartClick);
        CreateAutoclicker(mEndButton, OnEndClick);
    }

    private Autoclicker CreateAutoclicker(UIButton _button, Action _callback)
    {
        if (!_button)
            return null;

        // A press calls the callback once. If the button is still held, it repeats at 500 ms, 600
        // ms, 700 ms and so on after the press.
        Autoclicker _autoclicker = new Autoclicker(_button.gameObject, 
                                                    new Autocaller(_callback, 500, 100));
        toDispose.Add(_autoclicker);
        return _autoclicker;
    }

    /// <summary>
    /// NEED to call after change state of carousel, if it necessarily(Fro example, if you drag items)
    /// </summary>
    public void Reposition()
    {
        if (mCarouselHandler != null)
        {
            if (mAdditionalItems != null)
            {
                // The carousel shows mItems followed by the additional items, but paging counts
                // only mItems. For example, 5 items plus 2 extra gives 7 in the carousel, and
                // MaxPages is still worked out from 5.
                T[] all_items = new T[mItems.Length + mAdditionalItems.Length];
                mItems.CopyTo(all_items, 0);
                mAdditionalItems.CopyTo(all_items, mItems.Length);
                mCarouselHandler.SetItems(all_items, true);
            }
            else
            {
                mCarouselHandler.SetItems(mItems, true);
            }
            // The carousel is moved only when the first index of the current page lies inside
            // mItems. Otherwise only the buttons are refreshed.
            if (Curpage != -1 && mPageSize * Curpage < mItems.Length)
                UpdateCurrentPage();
            else
                UpdateButtons();
        }
    }

    /// <summary>
    /// Goto page, contained element
    /// </summary>
    /// <param name="_item">element in source array</param>
    public void GotoElement(T _item)
    {
        // Array.IndexOf returns -1 for an item that is not in the array. That gives page -1, so
        // UpdateCurrentPage leaves the carousel where it is.
        GotoElement(Array.IndexOf(mItems, _item));
    }
    /// <summary>
    /// Goto page, contained element
    /// </summary>
    /// <param name="_index">element index in source array</param>
    public void GotoElement(int _index)
    {
        // Example: index 7 with page size 3 is page 2.
        int page = Mathf.FloorToInt((float)_index/mPageSize);
        if (Curpage != page)
        {
            Curpage = page;
            UpdateCurrentPage();
        }
    }

    /// <summary>
    /// NEed to call once - before use this class
    /// </summary>
    /// <param name="_carouselHandler"></param>
    /// <param name="_pageSize"></param>
    /// <param name="_items">source array</param>
    /// <param name="endButtonsDelta">add elements in the end of dataChain, if user want to scroll to end or to start
    /// Need to correct work, when changes page to <but>2 and more</but> elements back. Example, with 3 element, and start page - index 0
    /// Scroll back - 2 on top of screen, 1 in screen, 3 offscreen. This is ok.
    /// The problem is, when user want to go to 1st page from someone else. It will be correct work. Example: 
    /// 1-2-(3)- scroll back lvl 2 - 1-2-(3)-1-(2)-3
    /// but when 
    /// 1-2-(3)- scroll back lvl 3 - 1-2-(3)-1-(2)-3
    /// </param>
    /// <param name="_additionalItems">Items, that will add in the end of <patam name="_items"/> in carousel.</param>
    /// <param name="_updateButtonsOnDragFinish">If true - sequentece of dataChain will corrected after drag.</param>
    public void Init(CarouselHandler<T> _carouselHandler, int _pageSize, T[] _items, int endButtonsDelta = 0,  T[] _additionalItems = null, bool _updateButtonsOnDragFinish=false)
    {
        mCarouselHandler = _carouselHandler;
        mPageSize = _pageSize;
        mEndButtonsDelta = endButtonsDelta;
        mItems = _items;
        mAdditionalItems = _additionalItems;
        
        // This goes back to "no page" before repositioning. If the page was not already -1, the
        // setter raises OnPageChanged(-1).
        Curpage = -1;
        Reposition();
        if (_updateButtonsOnDragFinish)
            mCarouselHandler.DraggablePanel.onDragFinished += OnDragFinished;
    }

    

        private void UpdateButtons()
        {
            // With mDisableButtons cleared (it is true by default), the button states are never
            // touched.
            if (!mDisableButtons)
                return;
            bool can_back = CanGoBack();
            bool can_forward = CanGoForward();
            if (mLeftButton != null)
                SetEnabled(mLeftButton, can_back);
            if (mStartButton != null)
                SetEnabled(mStartButton, can_back);
            if (mRigntButton != null)
                SetEnabled(mRigntButton, can_forward);
            if (mEndButton != null)
                SetEnabled(mEndButton, can_forward);
            if (mLeftButton != null && mRigntButton != null && mHideButtons)
            {
                // This reads the colliders after the SetEnabled calls above, so it has to stay
                // after them. Both arrows are shown or hidden together.
                bool can_move = mLeftButton.GetComponent<Collider>().enabled ||
                                mRigntButton.GetComponent<Collider>().enabled;
                NGUITools.SetActive(mLeftButton.gameObject, can_move);
                NGUITools.SetActive(mRigntButton.gameObject, can_move);
            }
        }
        /// <summary>
        /// check, can we goto prew page
        /// </summary>
        /// <returns></returns>
        private bool CanGoBack()
   {
       // Progress above 0 means the carousel is past its start. In round mode going back is always
       // allowed.
       return (mCarouselHandler.GetProgress() > 0 && MaxPages > 1) ||
              mRoundChangePage;
   }
        /// <summary>
        /// check, can we goto next page
        /// </summary>
        /// <returns></returns>
    private bool CanGoForward()
    {
        return (mCarouselHandler.GetProgress() < 1 && MaxPages > 1) || mRoundChangePage;
    }
    private void SetEnabled(UIButton _button, bool _enabled)
    {
        // The visual state also needs ActiveButtons to be true, while isEnabled follows _enabled
        // alone.
        NGUIHelper.ButtonEnable(_button, ActiveButtons && _enabled);
        _button.isEnabled = _enabled;
    }
    /// <summary>
    /// If false - you can't use carousel
    /// </summary>
    public bool ActiveButtons{get;set;}
    /// <summary>
    /// Goto start on page
    /// </summary>
    private void OnStartClick()
    {
        if (CanGoBack())
            GotoElement(mEndButtonsDelta == 0 ? 0 : GetNextItemIndex(-mEndButtonsDelta));
    }

    private void OnEndClick()
    {
        if (CanGoForward())
            GotoElement(mEndButtonsDelta == 0 ? mItems.Length - 1 : GetNextItemIndex(mEndButtonsDelta));
    }

    private int GetNextItemIndex(int delta)
    {
        // Example with 5 items, page size 3 and Curpage 1: a delta of -4 gives 3-4=-1, which wraps
        // to 4. A delta of +4 gives 7, which wraps to 2.
        int curTargetIndex = Curpage * mPageSize;
        int itemsCount = mItems.Length;
        // An empty list returns the page start unchanged, and the wrap loops below never run.
        if (itemsCount <= 0)
            return curTargetIndex;
        int targetIndex = curTargetIndex + delta;
        while (targetIndex >= itemsCount)
            targetIndex -= itemsCount;
        while (targetIndex < 0)
            targetIndex += itemsCount;
        return targetIndex;
    }

    /// <summary>
    /// Move pages. positive - forward, negative - back
    /// Don't need in menu, i helped for game(Goto 2-nd stic - 1st target, goto end(from any place - stop))
    /// </summary>
    /// <param name="_count"></param>
    public void Move(int _count)
    {
        // Each step goes through the click handler, so the CanGo checks and OnPageChanged apply to
        // every single step.
        if (_count > 0)
            while (_count-- > 0)
                OnRightClick();
        else if (_count < 0)
            while(_count++ < 0)
                OnLeftClick();
    }
    /// <summary>
    /// Goto previews page
    /// </summary>
    public void OnLeftClick()
    {
        if (CanGoBack())
        {
            --Curpage;
            // Wrapping in round mode: with 4 pages, going back from page 0 gives -1, which becomes
            // 3. The MaxPages > 0 check keeps the loop from running forever on an empty list.
            if(mRoundChangePage && MaxPages > 0)
                while(Curpage < 0)
                    Curpage += MaxPages;
            UpdateCurrentPage();
        }
    }
    /// <summary>
    /// Goto next page
    /// </summary>
    public void OnRightClick()
    {
        if (CanGoForward())
        {
            ++Curpage;
            if (mRoundChangePage && MaxPages > 0)
                while (Curpage >= MaxPages)
                    Curpage -= MaxPages;
            UpdateCurrentPage();
        }
    }
    private void UpdateCurrentPage()
    {
        // If the first index of the page is out of range (Curpage -1 or past the end), the
        // carousel stays put. The buttons and the label are still refreshed.
        if (mItems.Length > (mPageSize * Curpage) && (mPageSize * Curpage) >= 0 )
            mCarouselHandler.GotoElement(mItems[mPageSize*Curpage], 0);
        UpdateButtons();
        UpdatePageNumber();
    }
    private void UpdatePageNumber()
    {
        if (mPageLabel != null)
            mPageLabel.text = string.Format(mPageLabelTemplate, Curpage + 1, MaxPages);
    }
    /// <summary>
    /// Current page
    /// </summary>
    public int Curpage
    {
        get{return mCurpage;}
        set
            {
                // OnPageChanged fires only when the value actually changes.
                if (mCurpage != value)
                {
                    mCurpage = value;
                    if(OnPageChanged!=null)
                        OnPageChanged(mCurpage);
                }
            }
    }

    /// <summary>
    /// Count of pages
    /// </summary>
    private int MaxPages{get{return Mathf.CeilToInt((float)mItems.Length / (float)mPageSize);}}
    /// <summary>
    /// manual drag user fix
    /// </summary>
    private void OnDragFinished()
    {
        float progress = mCarouselHandler.GetProgress();
        // This writes the field directly, so OnPageChanged is not raised after a drag. Example:
        // MaxPages 5, carousel page size 2 and progress 0.5 give (5-2)*0.5=1.5, truncated to 1.
        mCurpage = (int)( (MaxPages - mCarouselHandler.mPageSize) * Mathf.Clamp01(progress) );
        // Any progress past the start that estimates 0 is raised to page 1. An estimate equal to
        // the last value is moved one page further.
        if (Mathf.Clamp01(progress) > 0 && mCurpage == 0)
        {
            mCurpage = 1;
        } 
        else if (mCurpage == MaxPages - mCarouselHandler.mPageSize)
        {
            mCurpage ++;
        }
        UpdateButtons();
    }

    public void Dispose()
    {
        // A second call does nothing.
        if (toDispose != null)
        {
            toDispose.Dispose();
            toDispose = null;
        }
    }
}

/// <summary>
/// Class, helped withclick-hold and auto-scroll. 
/// DeltaTimer - 500, intervaj - 100 -- call 500 : 600 : 700 etc
/// </summary>
public class Autoclicker : IDisposable
{
    private MouseHandler mouseHandler;
    private Autocaller autocaller;

    public Autoclicker(GameObject _go, Autocaller _autocaller)
    {
        if (_autocaller == null)
            throw new ArgumentNullException("_autocaller");
        // A missing object raises NullReferenceException, not ArgumentNullException.
        if (!_go)
            throw new NullReferenceException("_go");
        // An existing MouseHandler is reused, so one button has only one handler.
        mouseHandler = _go.GetComponent<MouseHandler>();
        if (!mouseHandler)
            mouseHandler = _go.AddComponent<MouseHandler>();
        autocaller = _autocaller;
        mouseHandler.OnPressed += OnPressed;
    }

    void OnPressed(MouseHandler _handler)
    {
        if (_handler.IsPressed)
        {
            // One call happens right away on press. Start then begins the timed repeats, and
            // release stops them.
            autocaller.Call();         
            if (autocaller != null)     
                autocaller.Start();    
        }
        
        else
        {
            autocaller.Stop();
        }
    }

    public void Dispose()
    {
        mouseHandler.OnPressed -= OnPressed;
        mouseHandler = null;
        autocaller.Dispose();
        autocaller = null;
    }
}
/// <summary>
/// Class, helped to use Threater-functions on UI.Instend of Coroutine
/// </summary>
public class Autocaller : IDisposable
{
    private Action action;
    private long interval;
    private long delay;
    private Stopwatch timer;
    /// <summary>
    /// -1 makes the first tick after the delay count as one call: at 500 ms, tmp is 0, so callsToDo
    /// is 1.
    /// </summary>
    private long callCounter;

    public Autocaller(Action _action, long _delay=500, long _interval=100)
    {
        if (_action == null)
            throw new ArgumentNullException("_action");
        action = _action;
        delay = _delay;
        interval = _interval;
        timer = new Stopwatch();
    }

    public void Start()
    {
        // Calling Start again while the timer runs does not restart the delay.
        if (timer.IsRunning)
            return;
        callCounter = -1;
        timer.Reset();
        timer.Start();
        UpdateEventProvider.Add(Update);
    }
    public void Stop()
    {
        timer.Stop();
        UpdateEventProvider.Remove(Update);
    }
    public void Call()
    {
        action();
    }

    private void Update()
    {
        long timerOffset = timer.ElapsedMilliseconds - delay;
        if (timerOffset < 0)
            return;

        // Calls missed between frames run in one batch. Example: delay 500 and interval 100 with a
        // frame at 830 ms give tmp 3. If callCounter was 0, three calls run now.
        long tmp = timerOffset / interval;
        long callsToDo = tmp - callCounter;

        if (callsToDo > 0)
        {
            callCounter = tmp;
            while (callsToDo-- > 0)
            {
                action();
            }
        }
    }

    public void Dispose()
    {
        // Stop runs first so that Update is unregistered before timer is cleared.
        Stop();
        timer = null;
        action = null;
    }
}
