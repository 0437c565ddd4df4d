/*
 * A view model for one library book type shown inside a library dialog. It reads the book's stock,
 * daily purchase allowance and buying cooldown from the data center entry keyed by Type. It takes
 * the dragon and upgrade parameter from its DialogLibraryViewModel parent. Type must be set and
 * the parent attached before BindToModel or any property is read. BindToModel keeps the counts and
 * buttons in step with the data, while the cooldown properties refresh only when the owner calls
 * the tick and once methods or a purchase is made.
 */
using System.Linq;
using Common.Models;
using GameData.Definitions;
using LibraryUpgrades.Models;
using LibraryUpgrades.SharedLogic;
using Parsing;
using UnityEngine;
using LibraryUpgradesDefinition = GameData.Definitions.LibraryUpgradesDefinition;

public class LibraryBookViewModel : ViewModelBase
{
    public enum ButtonStates
    {
        Free,
        NotFree,
    }

    public enum PriceTypeEnum
    {
        Real,
        Gold,
    }


    #region Properties

    /// <summary>
    /// Uses First, so this throws when no DialogLibraryViewModel is among the parents.
    /// </summary>
    public DragonObjectModel DragonModel
    {
        get { return Parents.OfType<DialogLibraryViewModel>().First().DragonModel; }
    }

    public LibraryUpgradesDefinition.LibraryUpgradeParameter GradeParameter
    {
        get { return Parents.OfType<DialogLibraryViewModel>().FirstOrDefault().GradeParameter; }
    }

    public LibraryUpgradesDefinition.LibraryBookType Type { get; set; }

    public string Points { get; set; }
    public GameCurrency GameCurrency { get; set; }

    public int AvailableToBuy
    {
        get { return BookInfo.AvailableToBuy; }
    }

    /// <summary>
    /// Indexes Books directly, so every property built on it throws when the data center has no
    /// entry for Type, unlike BindToModel, which checks first.
    /// </summary>
    private BookInfo BookInfo
    {
        get { return Use<IDataCenter>().Library.Books[Type]; }
    }


    public int AvailableToUse
    {
        get { return BookInfo.Stored; }
    }

    public bool AvailableToBuyInfinite
    {
        get { return Type == LibraryUpgradesDefinition.LibraryBookType.LibraryBookUnique; }
    }

    public int Price { get; set; }

    public PriceTypeEnum PriceType { get; set; }

    /// <summary>
    /// Raises only the two properties that change as the cooldown counts down; the counts and
    /// EnableState are raised by ProgressPropertyChangeOnce.
    /// </summary>
    public void ProgressPropertyChangeTick()
    {
        PropertyChanged(() => Progress);
        PropertyChanged(() => ProgressText);
    }

    public void ProgressPropertyChangeOnce()
    {
        PropertyChanged(() => EnableState);
        PropertyChanged(() => AvailableToBuy);
        PropertyChanged(() => AvailableToBuyInfinite);
        PropertyChanged(() => AvailableToUse);
    }

    /// <summary>
    /// Fraction of the cooldown already elapsed: with Duration 60 and WaitTime 15 this gives 1 -
    /// 15/60 = 0.75.
    /// </summary>
    public float Progress
    {
        get
        {
            double waitTime = BookInfo.BuyingCooldown.WaitTime;
            double duration = BookInfo.BuyingCooldown.Duration;
            // A zero Duration returns 0 instead of dividing by zero.
            if (duration == 0) return 0;

            return (float) (1 - waitTime/duration);
        }
    }

    public enum EnableStateEnum
    {
        Disable,
        ProgressEnable,
        Enable
    }

    public EnableStateEnum EnableState
    {
        get
        {
            // Reaching the max level for the parent's parameter overrides every other state.
            if (DragonModel.LibraryUpgrades[GradeParameter].IsMaxLevelReached)
            {
                return EnableStateEnum.Disable;
            }
            // With no purchases left and WaitTime not negative, the cooldown bar is shown; a
            // WaitTime of exactly 0 still counts as waiting.
            if (BookInfo.BuyingCooldown.WaitTime >= 0 && BookInfo.AvailableToBuy <= 0)
            {
                return EnableStateEnum.ProgressEnable;
            }
            return EnableStateEnum.Enable;
        }
    }

    public double WaitTime
    {
        get { return BookInfo.BuyingCooldown.WaitTime; }
    }

    public string ProgressText
    {
        get { return ToolHelper.StringifyTime(BookInfo.BuyingCooldown.WaitTime); }
    }

    /// <summary>
    /// Buy shows only when nothing is stored and purchases remain, and Use whenever at least one is
    /// stored, so the two buttons never show together.
    /// </summary>
    public bool BuyButtonVisible
    {
        get { return BookInfo.Stored <= 0 && BookInfo.AvailableToBuy > 0; }
    }

    public bool UseButtonVisible
    {
        get { return this.BookInfo.Stored > 0; }
    }

    public int BooksToUseCount
    {
        get { return Use<IDataCenter>().Library.Books[Type].Stored; }
    }

    public LibraryBookViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {

    }

    #endregion

    #region Public methods

    public void BindToModel()
    {
        // With no entry for Type nothing is bound, and the counts and buttons get no change
        // notifications.
        if (Use<IDataCenter>().Library.Books.ContainsKey(Type))
        {
            Binder.BindProperty(Use<IDataCenter>().Library.Books[Type], a => a.BoughtToday, OnBoughtTodayChanged);
            Binder.BindProperty(Use<IDataCenter>().Library.Books[Type], a => a.Stored, OnStoredChanged);
        }
    }

    public void EnableStatePropertyChange()
    {
        PropertyChanged(() => EnableState);
    }

    /// <summary>
    /// Only asks the shared logic for a verdict and changes nothing; DefineUseState does the same
    /// for using.
    /// </summary>
    public ErrorCode DefineBuyState()
    {
        var result = Use<ILibrarySharedLogicQueries>()
                .CanBuyBook(new BuyBookArguments
                {
                    BookType = Type,
                    DragonId = DragonModel.DragonId,
                    Parameter = GetParentVMParameter()
                });

        return result;
    }

    public ErrorCode DefineUseState()
    {
        var result = Use<ILibrarySharedLogicQueries>()
            .CanUseBook(new BuyBookArguments
            {
                BookType = Type,
                DragonId = DragonModel.DragonId,
                Parameter = GetParentVMParameter()
            });

        return result;
    }

    public void OnBuyButtonClickHandler()
    {
        Use<ILibrarySharedLogicCommands>()
            .BuyBook(new BuyBookArguments
            {
                BookType = Type,
                DragonId = DragonModel.DragonId,
                Parameter = GetParentVMParameter()
            });

        // The cooldown is not bound, so progress and state are raised here by hand; the counts
        // refresh through the BoughtToday and Stored bindings.
        PropertyChanged(() => Progress);
        PropertyChanged(() => ProgressText);
        PropertyChanged(() => EnableState);
    }

    public void OnUseButtonClickHandler()
    {
        Use<ILibrarySharedLogicCommands>()
            .UseBook(new UseBookArguments
            {
                BookType = Type,
                DragonId = DragonModel.DragonId,
                Parameter = GetParentVMParameter()
            });

        // Tells other subscribers through the event dispatcher that a book was used; the stored
        // count itself updates through OnStoredChanged.
        Use<IEventDispatcher>().Publish(new LibraryBoolUsedEvent());
    }
    #endregion

    #region Private methods

    private LibraryUpgradesDefinition.LibraryUpgradeParameter GetParentVMParameter()
    {
        return Parents.OfType<DialogLibraryViewModel>().FirstOrDefault().GradeParameter;
    }

    #endregion

    /// <summary>
    /// The old and new values are ignored; the change only triggers notifications.
    /// </summary>
    private void OnBoughtTodayChanged(int old, int @new)
    {
        PropertyChanged(() => AvailableToBuy);
        PropertyChanged(() => AvailableToBuyInfinite);
    }

    private void OnStoredChanged(int old, int @new)
    {
        PropertyChanged(() => AvailableToUse);
        PropertyChanged(() => UseButtonVisible);
        PropertyChanged(() => BuyButtonVisible);
        PropertyChanged(() => BooksToUseCount);
    }
}
