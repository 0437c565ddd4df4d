/*
 * Backs a token decor view: compares how many pool items share the token's target type with its
 * MaxCount, checks selections against that type, lists filtered dragon ids and opens a dragon book
 * for DragonType. Token must be set before these members are read.
 */
using System.Collections.Generic;
using Scripts.Common.Helpers;

public class TokenMarketDecorVm : ViewModelBase
{
    public TokenMarketDecorVm(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public TokenItemData Token { get; set; }

    /// <summary>
    /// The pool is queried on each read, and equality means a count above MaxCount also gives
    /// false.
    /// </summary>
    public bool AllDecorCreated
    {
        get
        {
            var decorIds = Use<IDataCenter>().ModelsPool.GetItemsIdByType(Token.TargetId);
            return decorIds.Count == Token.MaxCount;
        }
    }
    /// <summary>
    /// True exactly one short of the cap, e.g. MaxCount 5 with 4 items.
    /// </summary>
    public bool IsGoingToCompleate
    {
        get
        {
            var decorIds = Use<IDataCenter>().ModelsPool.GetItemsIdByType(Token.TargetId);
            return decorIds.Count == Token.MaxCount - 1;
        }
    }

    public DragonDefinition DragonType { get; set; }
    public List<string> DragonIds { get { return Use<IDragonFiltrationHelper>().GetDragonsFilteredList(Use<IDataCenter>(), 0, false); } }

    public bool RightDecorSecleted(BaseDefinition selectedItem)
    {
        return selectedItem.TypeId == Token.TargetId;
    }
    public DialogDragonBookViewModel CreatDragonBookVM()
    {
        DialogDragonBookViewModel vm = CreateChildViewModel<DialogDragonBookViewModel>();
        vm.SelectedDragonId = DragonType.TypeId;
        vm.IsDragonInfo = true;
        return vm;
    }
}
