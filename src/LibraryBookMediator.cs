/*
 * Drives one library book card in the UI: a dozen view-model properties are bound to write-only
 * wrapper properties whose setters restyle the card by book rarity and price type. Awake builds
 * the rarity-to-book-sprite map, and OnCreate wires the buy and use buttons and starts the wait
 * timers. A buy click asks the view model for a buy state, shows a limit or not-enough-currency
 * dialog, optionally asks for confirmation when paying gold, then buys and re-arms the timers. A
 * use click runs the same checks through the use state. The wrapper getters return the type's
 * default; all work is in the setters.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Gui.CrossPromo;
using Common.Models;
using DebugLogs;
using Garsatia.Core.Config;
using Garsatia.Gui;
using GameData.Definitions;
using UnityEngine;
using UnityEngine.UI;
using uGUI;
using LibraryUpgradesDefinition = GameData.Definitions.LibraryUpgradesDefinition;

[MediatorUgui(0.5f)]
[PlatformSpecificView(
     RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp,
    typeof(LibraryBookMediator),
    "LibraryBook")]
public class LibraryBookMediator : View<LibraryBookViewModel>
{
    #region SET IN INSPECTOR

    [SerializeField] private Text _name;
    [SerializeField] private ImageFromNguiAtlas _bandSprite;
    [SerializeField] private ImageFromNguiAtlas _scrollSprite;
    [SerializeField] private Text _points;
    [SerializeField] private Image _bookSprite;
    [SerializeField] private Text _availableToBuy;
    [SerializeField] private Text _price;
    [SerializeField] private ImageFromNguiAtlas _priceIcon;
    [SerializeField] private ProgressBarSimple _progress;
    [SerializeField] private Text _progressText;
    [SerializeField] private Button _buyButton;
    [SerializeField] private Button _useButton;
    [SerializeField] private Text _availableToUse;
    [SerializeField] private Image _availableToUseInfinite;
    [SerializeField] private ImageFromNguiAtlas _counterBg;
    [SerializeField] private GameObject _counter;

    /// <summary>
    /// Must hold at least three sprites in the order simple, rare, unique, because Awake reads
    /// indexes 0 to 2 and throws ArgumentOutOfRangeException on a shorter list.
    /// </summary>
    [SerializeField] private List<Sprite> _bookSprites;

    #endregion

    #region PRIVATE FIELDS

    /// <summary>
    /// Built in Awake rather than here because a C# field initializer cannot read the instance
    /// field _bookSprites.
    /// </summary>
    private Dictionary<LibraryUpgradesDefinition.LibraryBookType, Sprite> _bookByRare;

    /// <summary>
    /// These rarity-keyed tables are read with the indexer, so a book type missing from them throws
    /// KeyNotFoundException in the Type setter.
    /// </summary>
    private readonly Dictionary<LibraryUpgradesDefinition.LibraryBookType, string> _bandSpriteNameByRare =
        new Dictionary<LibraryUpgradesDefinition.LibraryBookType, string>
        {
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookSimple, "bg_blue_ribbon" },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookRare, "bg_ribbon_red" },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookUnique, "bg_ribbon_violet" },
        };

    private readonly Dictionary<LibraryUpgradesDefinition.LibraryBookType, string> _bandLocaleByRare =
        new Dictionary<LibraryUpgradesDefinition.LibraryBookType, string>
        {
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookSimple, "library_book_usual" },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookRare, "library_book_rare" },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookUnique, "library_book_unique" },
        };

    /// <summary>
    /// Local Y of the band; rare and unique share 69, while simple sits at 65 with the shorter 51
    /// height below.
    /// </summary>
    private readonly Dictionary<LibraryUpgradesDefinition.LibraryBookType, int> _bandYByRare =
        new Dictionary<LibraryUpgradesDefinition.LibraryBookType, int>
        {
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookSimple, 65 },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookRare, 69 },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookUnique, 69 },
        };

    private readonly Dictionary<LibraryUpgradesDefinition.LibraryBookType, int> _bandHeightByRare =
        new Dictionary<LibraryUpgradesDefinition.LibraryBookType, int>
        {
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookSimple, 51 },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookRare, 62 },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookUnique, 62 },
        };

    /// <summary>
    /// Channels are written as byte values over 255, so 255 becomes 1.0; for example, unique is
    /// about (0.992, 0.941, 0.231) at full alpha.
    /// </summary>
    private readonly Dictionary<LibraryUpgradesDefinition.LibraryBookType, Color> _scrollColorByRare =
        new Dictionary<LibraryUpgradesDefinition.LibraryBookType, Color>
        {
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookSimple, new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f) },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookRare, new Color(255 / 255f, 248 / 255f, 206 / 255f, 255 / 255f) },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookUnique, new Color(253 / 255f, 240 / 255f, 59 / 255f, 255 / 255f) },
        };

    private readonly Dictionary<LibraryUpgradesDefinition.LibraryBookType, Color> _countBgColorByRare =
        new Dictionary<LibraryUpgradesDefinition.LibraryBookType, Color>
        {
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookSimple, new Color(228/255f,190/255f,144/255f,255/255f) },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookRare, new Color(220/255f,185/255f,99/255f,255/255f) },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookUnique, new Color(255/255f,174/255f,0/255f,255/255f) },
        };

    /// <summary>
    /// Only Gold and Real have icons, so the Price setter throws for any other PriceType.
    /// </summary>
    private readonly Dictionary<LibraryBookViewModel.PriceTypeEnum, string> _priceSpriteByPriceType =
        new Dictionary<LibraryBookViewModel.PriceTypeEnum, string>
        {
            { LibraryBookViewModel.PriceTypeEnum.Gold, "icon_money_mini" },
            { LibraryBookViewModel.PriceTypeEnum.Real, "icon_donate_mini" },
        };

    #endregion

    #region PUBLIC PROPERTIES

    public Button UseButton
    {
        get { return _useButton; }
    }

    #endregion

    #region UNITY METHODS

    /// <summary>
    /// Maps each rarity to its sprite from the inspector list by position.
    /// </summary>
    public void Awake()
    {
        _bookByRare = new Dictionary<LibraryUpgradesDefinition.LibraryBookType, Sprite>
        {
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookSimple, _bookSprites[0] },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookRare, _bookSprites[1] },
            { LibraryUpgradesDefinition.LibraryBookType.LibraryBookUnique, _bookSprites[2] }
        };
    }

    /// <summary>
    /// Each call adds another listener to each button, so a second OnCreate would make one click
    /// run its handler twice.
    /// </summary>
    public override void OnCreate()
    {
        base.OnCreate();

        _buyButton.onClick.AddListener(OnBuyButtonClickHandler);

        _useButton.onClick.AddListener(OnUseButtonClickHandler);

        PrepareTimers();
    }

    /// <summary>
    /// Does nothing unless WaitTime is positive. Timers held for this view are released first,
    /// because this also runs after every purchase. One subscription calls
    /// ProgressPropertyChangeOnce after WaitTime; the other calls ProgressPropertyChangeTick with
    /// 500 as its interval.
    /// </summary>
    private void PrepareTimers()
    {
        if (ViewModel.WaitTime <= 0)
            return;
        Use<ITimersService>().TryRelease(this);
        Use<ITimersService>().Subscribe(ViewModel.WaitTime,
            () => { ViewModel.ProgressPropertyChangeOnce(); }, true);

        Use<ITimersService>().Subscribe(500,
            () => { ViewModel.ProgressPropertyChangeTick(); });
    }

    #endregion

    #region PRIVATE METHODS

    /// <summary>
    /// LimitReached is checked before NotEnoughResources; any other code goes on to the purchase.
    /// </summary>
    private void OnBuyButtonClickHandler()
    {
        var check = ViewModel.DefineBuyState();
        if (check == ErrorCode.LimitReached)
        {
            ShowLibraryPointsLimitReachedDialog();
            return;
        }
        if (check == ErrorCode.NotEnoughResources)
        {
            Use<IMarketController>().ShowNotEnoughCurrencyDialog(ViewModel.GameCurrency);
            return;
        }

        // BUYING CONFIRMATION
        if (ViewModel.PriceType == LibraryBookViewModel.PriceTypeEnum.Gold && PlayerPreferences.BuyConfirmation)
        {
            var dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
            dialog.InitYesNo(
                Locale.Get("library_book_buying"),
                Locale.Get("library_book_confirm_for_real"),
                Locale.Get("rerandom_reward_text_2"),
                ViewModel.GameCurrency,
                Locale.Get("confirmation_ask_description"),
                true);
            // The handler ignores its bool argument, so BuyBook runs whenever OnConfirm is raised.
            dialog.OnConfirm += (b) => { BuyBook(); };
        }
        else
        {
            BuyBook();
        }
    }

    /// <summary>
    /// The view model performs the purchase; PrepareTimers then re-runs so that a positive WaitTime
    /// after the purchase gets fresh timers.
    /// </summary>
    private void BuyBook()
    {
        ViewModel.OnBuyButtonClickHandler();
        PrepareTimers();
    }

    /// <summary>
    /// An OK-only dialog with an empty title, shared by the buy and use paths.
    /// </summary>
    private void ShowLibraryPointsLimitReachedDialog()
    {
        var dialog = Use<IGuiManager>().CreateView<DialogYesNoMediator>();
        dialog.InitOK(string.Empty, Locale.Get("library_points_maximum"), Locale.Get("ok_button"));
    }

    /// <summary>
    /// Same checks as buying, but NotEnoughResources is only logged and shows nothing to the
    /// player; any other code uses the book through the view model.
    /// </summary>
    private void OnUseButtonClickHandler()
    {
        var check = ViewModel.DefineUseState();
        if (check == ErrorCode.LimitReached)
            ShowLibraryPointsLimitReachedDialog();
        else if (check == ErrorCode.NotEnoughResources)
            D.LogError("Scripts", "Free books cant return not enought resources code");
        else
            ViewModel.OnUseButtonClickHandler();
    }

    #endregion

    #region OVERRIDED WRAPPERS

    #region WRAPPERS

    /// <summary>
    /// Applies every rarity style at once: band sprite, localized name, band position and height,
    /// scroll tint, book image and counter background.
    /// </summary>
    public LibraryUpgradesDefinition.LibraryBookType Type
    {
        get { return default(LibraryUpgradesDefinition.LibraryBookType); }
        set
        {
            _bandSprite.spriteName = _bandSpriteNameByRare[value];
            _bandSprite.SetSprite();

            _name.text = Locale.Get(_bandLocaleByRare[value]);

            _bandSprite.GetComponent<RectTransform>().localPosition = new Vector3(0, _bandYByRare[value], 0);
            // Keeps the band's current width and changes only its height, e.g. 51 for simple.
            _bandSprite.GetComponent<RectTransform>().sizeDelta = new Vector2(
                _bandSprite.GetComponent<RectTransform>().rect.width, _bandHeightByRare[value]);

            _scrollSprite.color = _scrollColorByRare[value];

            _bookSprite.sprite = _bookByRare[value];

            _counterBg.color = _countBgColorByRare[value];
        }
    }

    public string Points
    {
        get { return default(string); }
        set { _points.text = value; }
    }

    /// <summary>
    /// A positive count shows the use button and hides the buy button; zero or negative does the
    /// reverse. BuyButtonVisible, UseButtonVisible and BooksToUseCount write the same buttons and
    /// text, so whichever setter runs last decides.
    /// </summary>
    public int AvailableToUse
    {
        get { return default(int); }
        set
        {
            var showUse = value > 0;
            _buyButton.gameObject.SetActive(!showUse);
            _useButton.gameObject.SetActive(showUse);
            _availableToUse.text = value.ToString();
        }
    }

    /// <summary>
    /// true shows the infinite image and hides the numeric buy count; false does the reverse.
    /// </summary>
    public bool AvailableToBuyInfinite
    {
        get { return default(bool); }
        set
        {
            _availableToUseInfinite.gameObject.SetActive(value);
            _availableToBuy.gameObject.SetActive(!value);
        }
    }

    public int AvailableToBuy
    {
        get { return default(int); }
        set { _availableToBuy.text = value.ToString(); }
    }

    public float Progress
    {
        get { return default(float); }
        set { _progress.Progress = value; }
    }

    /// <summary>
    /// ProgressEnable passes SetEnabled a list of the progress bar, all its descendants, the band
    /// and the name, then shows the bar and hides the counter. Enable re-enables the card, hides
    /// the bar and shows the counter. Any other value changes nothing.
    /// </summary>
    public LibraryBookViewModel.EnableStateEnum EnableState
    {
        get { return default(LibraryBookViewModel.EnableStateEnum); }
        set
        {
            if (value == LibraryBookViewModel.EnableStateEnum.ProgressEnable)
            {
                var list = new List<GameObject>();
                GetChildren(_progress.gameObject, list);
                list.Add(_progress.gameObject);
                list.Add(_bandSprite.gameObject);
                list.Add(_name.gameObject);
                ExtendedGameObject.SetEnabled(gameObject, false, list);
                _progress.gameObject.SetActive(true);
                _counter.SetActive(false);
            }
            else if (value == LibraryBookViewModel.EnableStateEnum.Enable)
            {
                ExtendedGameObject.SetEnabled(gameObject, true);
                _progress.gameObject.SetActive(false);
                _counter.SetActive(true);
            }
        }
    }

    public string ProgressText
    {
        get { return default(string); }
        set { _progressText.text = value; }
    }

    /// <summary>
    /// The icon comes from ViewModel.PriceType at the moment Price is pushed, not from a binding of
    /// its own.
    /// </summary>
    public int Price
    {
        get { return default(int); }
        set
        {
            _price.text = ToolHelper.StringifyValue(value);
            _priceIcon.spriteName = _priceSpriteByPriceType[ViewModel.PriceType];
            _priceIcon.SetSprite();
        }
    }

    public bool BuyButtonVisible
    {
        get { return default(bool); }
        set { _buyButton.gameObject.SetActive(value); }
    }

    public bool UseButtonVisible
    {
        get { return default(bool); }
        set { _useButton.gameObject.SetActive(value); }
    }

    /// <summary>
    /// Shows or hides the count's parent object, so a count of zero or less hides the whole
    /// counter.
    /// </summary>
    public int BooksToUseCount
    {
        get { return default(int); }
        set
        {
            _availableToUse.transform.parent.gameObject.SetActive(value > 0);
            _availableToUse.text = value.ToString();
        }
    }
    
    #endregion

    /// <summary>
    /// Each pair binds a wrapper property above to the view-model property of the same name.
    /// </summary>
    protected override void PrepareBindings()
    {
        Bind(() => EnableState, vm => vm.EnableState);
        Bind(() => Type, vm => vm.Type);
        Bind(() => Points, vm => vm.Points);
        Bind(() => Price, vm => vm.Price);
        Bind(() => AvailableToBuy, vm => vm.AvailableToBuy);
        Bind(() => AvailableToUse, vm => vm.AvailableToUse);
        Bind(() => AvailableToBuyInfinite, vm => vm.AvailableToBuyInfinite);
        Bind(() => Progress, vm => vm.Progress);
        Bind(() => ProgressText, vm => vm.ProgressText);
        Bind(() => BuyButtonVisible, vm => vm.BuyButtonVisible);
        Bind(() => UseButtonVisible, vm => vm.UseButtonVisible);
        Bind(() => BooksToUseCount, vm => vm.BooksToUseCount);
    }

    public override ViewType ViewType
    {
        get { return global::ViewType.ChildComponent; }
    }

    /// <summary>
    /// GetComponentsInChildren returns the target's own Transform first, which Skip(1) drops; by
    /// default it returns only active objects. The recursion adds each child and then walks it
    /// again.
    /// </summary>
    private void GetChildren(GameObject target, List<GameObject> children)
    {
        var childencTr = target.GetComponentsInChildren<Transform>().Skip(1);
        foreach (var child in childencTr)
        {
            children.Add(child.gameObject);
            GetChildren(child.gameObject, children);
        }
    }
}

#endregion
