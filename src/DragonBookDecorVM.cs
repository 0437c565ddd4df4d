/*
 * Backs one dragon book decor entry by counting map items of type ID and showing progress against
 * MapItemConditionCount. It subscribes to item changes at construction, re-announces ResultText
 * only when the changed ID matches, and unsubscribes on dispose.
 */
using Assets.Scripts.GameData.ViewModels;
using UnityEngine;

public class DragonBookDecorVM : ViewModelBase
{
    private string id;
    public string ID{get
    {
        return id;
    }set
    {
        id = value;
    }}
    private bool showExistTokenSprite;
    public bool ShowExistTokenSprite
    {
        get
        {
            return showExistTokenSprite;
        }
        private set
        {
            showExistTokenSprite = value;
            PropertyChanged(() => ShowExistTokenSprite);
        }
    }
    
    public int MapItemConditionCount { get; set; }
    public DragonDefinition DragonType { get; set; }

    public string ResultText
    {
        get
        {
            var itemsCount = Use<IDataCenter>().GameObjectsProxy.GetItemsIdByType(ID).Count;
            // Reading ResultText also updates ShowExistTokenSprite, so the flag refreshes only
            // when the text is read; a count of zero never sets it.
            ShowExistTokenSprite = itemsCount >= MapItemConditionCount && itemsCount != 0;
            // With a condition of 3 and 5 items, the text is "3/3"; with a condition of 1 or less,
            // it is an empty string.
            return MapItemConditionCount > 1 ? string.Format("{0}/{1}", Mathf.Clamp(itemsCount, 0, MapItemConditionCount), MapItemConditionCount) : string.Empty;
        }
    }

    public DragonBookDecorVM(IServiceContainer container, IViewModelFactory factory)
        : base(container, factory)
    {
        SubscribeChangeMapItemsCount();
    }

    private void SubscribeChangeMapItemsCount()
    {
        Use<IDataCenter>().GameObjectsProxy.OnItemsChange += UpdateResultText;
    }

    private void UnSubscribeChangeMapItemsCount()
    {
        var dataCenter = Use<IDataCenter>();
        // The unsubscribe is skipped when the data center or its proxy is no longer available
        // during dispose.
        if (dataCenter != null && dataCenter.GameObjectsProxy != null)
            dataCenter.GameObjectsProxy.OnItemsChange -= UpdateResultText;
    }

    private void UpdateResultText(string chanedID)
    {
        // Other item types are ignored, so only entries matching the changed ID re-evaluate their
        // text.
        if (chanedID == ID)
            PropertyChanged(() => ResultText);
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        UnSubscribeChangeMapItemsCount();
    }
}
