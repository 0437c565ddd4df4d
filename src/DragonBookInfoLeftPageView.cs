// Dragon book info page (left): the dragon's name and its token count.
using Assets.Scripts.GameData.ViewModels;
using UnityEngine;

public class DragonBookInfoLeftPageView : GuiMediatorBaseViewModel<DialogDragonTokenInfoViewModel>
{
    [SerializeField] private UILabel mTitle;
    [SerializeField] private UILabel mTokenCount;

    public override ViewType ViewType { get { return ViewType.ChildComponent; } }

    public void Init(string dragonTypeId)
    {
        // The view model is initialised before the title and count are read from it.
        ViewModel.Init(dragonTypeId);
        ViewModel.DragonID = dragonTypeId;
        mTitle.text = ViewModel.DragonTitle;
        mTokenCount.text = ViewModel.TokenCount;
        // PageContent is added only once, so calling Init again does not stack components.
        if (GetComponent<PageContent>() == null)
            gameObject.AddComponent<PageContent>();
    }
}
