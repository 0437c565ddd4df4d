using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helper for work with resource storage 
/// Put items from gifts
/// Upgrade resource storage  
/// </summary>
public class ResourceStorageHelper
{
    private readonly IDataCenter mDataCenter;

    private ResourceStorageLevel[] mStorageLevels
    {
        get { return mDataCenter.Definitions.CommonDef.ResourceStorageLevels; }
    }
    
    /// <summary>
    /// The player's storage level indexes the definitions array and must be within its bounds.
    /// </summary>
    private ResourceStorageLevel mCurrentLevel
    {
        get
        {
            return mStorageLevels[mDataCenter.PlayerModel.ResourceStorageLevel];
        }
    }

    /// <summary>
    /// Initialize.
    /// </summary>
    public ResourceStorageHelper(IDataCenter _dataCenter)
    {
        mDataCenter = _dataCenter;
    }

    /// <summary>
    /// Does resoruce storage has any other level? 
    /// </summary>
    public bool CanUpgradeStorage()
    {
        // The last level is marked by a null UpgradeCost.
        return mCurrentLevel.UpgradeCost != null;
    }



    /// <summary>
    /// Will Window for upgrade resource storage
    /// </summary>
    /// <param name="_onAfterUpgrade">callback. Will fired after upgrade if user interact with dialog</param>
    public void UpgradeStorage(Action _onAfterUpgrade = null)
    {
        // Needs CanUpgradeStorage() to be true. On the last level, +1 indexes past the end of the
        // array.
        var nextLvl = mStorageLevels[mDataCenter.PlayerModel.ResourceStorageLevel + 1];
        var upgradeRequirements = mCurrentLevel.UpgradeCost;
        var upgradeVisualRequirements = Common.Models.GameCurrency.ZeroCost;

        // prepare description
        var addDescriptions = new List<string>();
        // The text shows the capacity gain. Example: 500 to 800 shows 300.
        var storageUp = nextLvl.Capacity - mCurrentLevel.Capacity;
        addDescriptions.Add(String.Format(Locale.Instance.GetString("upgrade_storage_capacity"), storageUp));
        var discription = String.Format(Locale.Instance.GetString("upgrade_dialog_1_1"), Locale.Instance.GetString("warehouse_title"));

        MarketController.I.InitUpgrade(upgradeRequirements,
                                       upgradeVisualRequirements,
                                       addDescriptions,
                                       discription,
                                       (_currency) =>
                                       {
                                           // _onAfterUpgrade runs only after the player pays in
                                           // the market and the upgrade command is issued.
                                           SharedLogicCommands.UpgradeResourceStorage();

                                           if (_onAfterUpgrade != null)
                                           {
                                               _onAfterUpgrade();
                                           }
                                       });
    }

    /// <summary>
    /// Put items into storage
    /// </summary>
    /// <param name="_itemsCount">Items count to add</param>
    /// <param name="_putCallback">Callback. If items fit => putCallback(false), if user declines => putCallback(true)</param>
    /// <param name="_upgradeStorageCallback">Callback will fired after upgrade if user interact with dialog</param>
    public void PutItemsIntoStorage(long _itemsCount, Action<bool> _putCallback, Action _upgradeStorageCallback = null)
    {
        // This holds the current resource total. Example: capacity 1000 and 950 held leave 50
        // free, so 60 items open the dialog.
        long distanceToFull = mDataCenter.PlayerModel.CountResources();
        int maxResourcesStorage = mDataCenter.Definitions.CommonDef.ResourceStorageLevels[mDataCenter.PlayerModel.ResourceStorageLevel].Capacity;
        long freeSpace = maxResourcesStorage - distanceToFull;

        // Filling the storage exactly to capacity still counts as fitting.
        bool hasFreeSpace = _itemsCount <= freeSpace;
        //Если места хватает положить в стох!
        if (hasFreeSpace)
        {
            _putCallback(false);
            return;
        }

        string title = Locale.Instance.GetString("conflict_text");
        string sellButton = Locale.Instance.GetString("sell_button");

        var ydm = GuiManager.I.ShowDialog<DialogYesNoMediator>();

        
    //Если место закончилось нет таких ресурсов)вот такой диалог показать!
        if (CanUpgradeStorage())
        {
            //Выбор - отмена!
            ydm.OnCancel += () => { _putCallback(true); };
            //Выбор - улучшить, улучшить!
            ydm.OnConfirm += (bool res) =>
            {
                UpgradeStorage(_upgradeStorageCallback);
            };
            ydm.InitYesNo(title, Locale.Instance.GetString("not_enough_space_in_resource_storage"), Locale.Instance.GetString("upgrade_button"), sellButton);
        }
        else if (Locator.Updater.CurrentScene != GameScene.Battle)
        {
            // Outside battle with no upgrade left, only the sell button reports back. The other
            // button just closes the dialog.
            ydm.OnCancel += () => { _putCallback(true); };
            ydm.InitYesNo(title, Locale.Instance.GetString("not_upgradable_and_not_enough_space_in_resource_storage"), Locale.Instance.GetString("cancel_button"), sellButton);
        }
        else
        {
            // In battle there is a single close button, and it reports a decline.
            ydm.OnConfirm += (bool res) => { _putCallback(true); };
            ydm.InitOK(title, Locale.Instance.GetString("not_upgradable_and_not_enough_space_in_resource_storage"), "close");
        }
    }

    /// <summary>
    /// Adds every combined resource amount in the currency into one total.
    /// </summary>
    public long CountEssences(Common.Models.GameCurrency _currency)
    {
        long sum = 0;

        Dictionary<string, long> wraper = _currency.GetCombinedResources();

        foreach (var pair in wraper)
        {
            sum += pair.Value;
        }

        return sum;
    }
}
