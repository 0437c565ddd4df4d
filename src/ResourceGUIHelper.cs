/*
 * Shows resource-related dialogs: confirmation before spending real balance, information about a
 * resource, and go-to dialogs that send the player to the league or tournament screens. The
 * quest-hint pool and definitions come from static values set by Init when present, otherwise from
 * the container. OnContainerSet publishes the instance through the static I. ShowMagicLab steers
 * the player to a magic lab, opening the market when none is on the map.
 */
using System;
using System.Collections.Generic;
using Common.Models;
using UnityEngine;


/// <summary>
/// Resource GUI Helper.
/// </summary>
[InstantiateAtRegister]
public class ResourceGUIHelper :  ServiceBase, IResourceGUIHelper
{
    /// <summary>
    /// Set in OnContainerSet; null until then.
    /// </summary>
    public static IResourceGUIHelper I;

    private IQuestHintPool _questHintPool
    {
        get
        {
            // The static value from Init wins; the container is asked only while Init has not
            // supplied one.
            return sQuestHintPool ?? Use<IQuestHintPool>();
        }
    }

    private Definitions _definitions
    {
        get
        {
            return sDefinitions ?? Use<IDataCenter>().Definitions;
        }
    }

    private static IQuestHintPool sQuestHintPool;
    private static Definitions sDefinitions;

    /// <summary>
    /// Initialize.
    /// </summary>
    public ResourceGUIHelper()
    {}

    /// <summary>
    /// The GUI factory's start: the quest-hint pool and the definitions the helper works with,
    /// used before those its container holds.
    /// </summary>
    public static void Init(IQuestHintPool questHintPool, Definitions definitions)
    {
        sQuestHintPool = questHintPool;
        sDefinitions = definitions;
    }

    public override void OnContainerSet()
    {
        base.OnContainerSet();
        I = (IResourceGUIHelper)this;
    }

    public void ShowConfirmEssenceDialog(long realBalanceValue, Action success, bool enableCheckBox = true, Action cancel = null)
    {
        // Success runs at once without a dialog only when the confirmation preference is off and
        // the checkbox is enabled; a caller that disables the checkbox always gets the dialog.
        if (PlayerPreferences.BuyConfirmation || !enableCheckBox)
        {
            SecondShowConfirmEssenceDialog(realBalanceValue, success, enableCheckBox, cancel);
        }
        else
        {
            success();
        }
    }

    public void ShowResourceInfo(string resoirceId)
    {
        // A definition that is neither an essence nor a material shows nothing.
        ResourceDefinition definition = _definitions.Resources[resoirceId];

        EssenceDefinition essenceDef = definition as EssenceDefinition;
        if (essenceDef != null)
        {
           Use<IGuiManager>().ShowDialog<DialogEssencesInfoMediator>().Init(definition.Name);
        }

        MaterialDefinition materialDef = definition as MaterialDefinition;
        if (materialDef != null)
        {
            // Only the "league" and "tournament" action params open a dialog; any other value does
            // nothing.
            switch (materialDef.GetActionParams)
            {
                case "league":
                    ShowMaterialGoCloseDialog(materialDef, true);
                    break;
                case "tournament":
                    ShowMaterialGoCloseDialog(materialDef);
                    break;
            }
            return;
        }

    }

    private void ShowOkDialog(string titleLocale, string textLocale)
    {
        string title = Locale.Instance.GetString(titleLocale);
        string text = Locale.Instance.GetString(textLocale);

        var ydm = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        ydm.InitOK(title, text, "close");
    }
    
    private void SecondShowConfirmEssenceDialog(long realBalanceValue, Action success, bool enableCheckBox = true, Action cancel = null)
    {
        string title = Locale.Instance.GetString("buy_button");
        string question = Locale.Instance.GetString("confirmation_essences_1");
        string action = Locale.Instance.GetString("buy_for_text");
        string confirmationAskDescription = Locale.Instance.GetString("confirmation_ask_description");

        var ydm = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        // The cost is shown as real balance, and the don't-ask checkbox text is passed only when
        // enableCheckBox is true, null otherwise.
        ydm.InitYesNo(title, question, action, realBalanceValue, DialogYesNoMediator.CostType.RealBalance, enableCheckBox ? confirmationAskDescription : null, true, "yes", "no", true);
        ydm.OnConfirm += (_dontAsk) =>
        {
            // The checkbox value becomes the confirmation preference before success runs, so the
            // next ShowConfirmEssenceDialog call reads it.
            PlayerPreferences.BuyConfirmation = _dontAsk;
            success();
        };
        if (cancel != null)
        {
            // Cancel is wired only when a callback is given; otherwise nothing from this method
            // runs on cancel.
            ydm.OnCancel += () => cancel();
        }
    }

    private void ShowMaterialGoCloseDialog(MaterialDefinition material, bool forceToLeague = false)
    {
        string okButton = Locale.Instance.GetString("go_to");
        string cancelButton = Locale.Instance.GetString("close");
        string title = Locale.Instance.GetString(material.GetTitle);
        string text = Locale.Instance.GetString(material.GetDescription);
        
        var ydm = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        ydm.InitYesNo(title, text, okButton, cancelButton);

        // Tournament status is read once when the dialog opens; a status change while it is open
        // does not change what confirm does.
        if (forceToLeague)
        {
            ydm.OnConfirm += (dontAsk) =>
            {
                // Other dialogs are closed before switching to the league or tournament map.
                Use<IGuiManager>().Dialog.CloseAll(true);
                Use<IScreenMapServices>().ShowLeague();
            };
        }
        else if (Locator.Player.Tournament.Model.Status != DLFTournament.Status.ACTIVE)
        {
            ydm.OnConfirm += (dontAsk) => ShowOkDialog("tournament_not_started_title", "tournament_not_started_content");
        }
        else
        {
            ydm.OnConfirm += (dontAsk) =>
            {
                Use<IGuiManager>().Dialog.CloseAll(true);
                Use<IScreenMapServices>().ShowMapTournament();
            };
        }
    }

    private void ShowMagicLab(string essenceId)
    {
        var magicLabQuery = new ObjectViewQuery();
        magicLabQuery.GetMapObjects().WithMapItemType(MapItemDefinitions.MAGIC_LAB);
        var magicLabs = magicLabQuery.Result;

        // With no magic lab on the map, the market opens on other buildings filtered to the magic
        // lab type, closing other dialogs.
        if (magicLabs.Count == 0)
        {
            GuiManager.I.ShowDialog<DialogMarketMediatorBase>(null, null, DialogShowMethod.CloseOthers).Init(
                MarketCategories.Buildings, 
                MarketCategoriesFilters.Other, 
                MapItemDefinitions.MAGIC_LAB, 
                true);

            return;
        }

        var notBuildedMagicLabs = new List<IObjectView>();
        foreach (var lab in magicLabs)
        {
            // Labs that are neither ready nor under construction are collected; when any exist
            // they are focused and get the dragon selection below.
            if (lab.Model.StateId != Consts.ObjectState.READY && lab.Model.StateId != Consts.ObjectState.BUILDING)
            {
                notBuildedMagicLabs.Add(lab);
            }
        }

        //Close all dualogs for correct work skip functions
        GuiManager.I.Dialog.CloseAll(true);

        if (_questHintPool == null)
        {
            throw new Exception("Alarm! QuestHitntPool initialisation failed!");
        }

        if (notBuildedMagicLabs.Count > 0)
        {
            _questHintPool.ShowMapObjectView(notBuildedMagicLabs);
            // The essence's Elements value selects the dragons offered; essenceId must name an
            // EssenceDefinition and the current screen must be a ScreenMagicLabMediator, or the
            // casts throw InvalidCastException.
            int magicLabElement = ((EssenceDefinition)_definitions.Resources[essenceId]).Elements;
            ((ScreenMagicLabMediator) GuiManager.I.Screen.Current).ShowDragonSelection(magicLabElement);
        }
        else
        {
            _questHintPool.ShowMapObjectView(magicLabs);
        }
    }
}
