/*
 * Screen view for the battle countdown that binds a localized label to its view model. The label's
 * visibility follows IsLabelVisible, and the Text value is passed as an argument to the serialized
 * localization key.
 */
using System.Linq;
using System.Collections;
using Garsatia.Gui;
using UnityEngine;
using Garsatia.Core.Config;

[Garsatia.Gui.PlatformSpecificView(RunPlatform.All, typeof(DLFScreenBattleCountDownMediator), "DLFScreenBattleCountDown")]
public class DLFScreenBattleCountDownMediator : View<DLFScreenBattleCountDownViewModel>, IBackButtonHandler
{

    [SerializeField]
    private string mForcedAttackLocalizeKey;
    public ComplexLocalizedLabel _localizedLable; 

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(3.25f);
    }

    public override void OnCreate() 
    { 
        StartCoroutine(Delay()); 
    }

	protected override void PrepareBindings()
	{
		Bind(() => LocalizedLabelVisible, viewModel => viewModel.IsLabelVisible);
		Bind(() => LabelText, viewModel => viewModel.Text);
	}

    public string LabelText
    {
        // The getter always returns null; only the setter matters, re-initializing the label with
        // the key and the new value.
        get { return null; }
        set
        {
            _localizedLable.Init(mForcedAttackLocalizeKey, value);
        }
    }

	bool LocalizedLabelVisible
	{
		get { return _localizedLable.gameObject.activeSelf; }
		// NGUITools.SetActive is used here instead of setting the GameObject active directly.
		set { NGUITools.SetActive(_localizedLable.gameObject, value); }
	}

	public override ViewType ViewType
	{
		get { return ViewType.Screen; }
	}

    public void OnBackButton()
    {
    }
}
