/*
 * Drives a child widget that shows one button per connected social network. Each button's
 * visibility comes from the matching view-model flag through bindings. Clicks go back to the view
 * model. The Facebook button opens the fan page. The Game Center, Android, Amazon and MSA buttons
 * all call one authentication handler.
 */
using Garsatia.Gui;
using UnityEngine;

public class ConnectedSNWidget : View<ConnectedSNWidgetViewModel>
{
    public UIButton GCButtonIos;
	public UIButton GCButtonAndroid;
    public UIButton FacebookButton;
    public UIButton AmazonButton;
	public UIButton MsaButton;

    public ConnectedSNWidget()
    {
    }

    public void Start()
    {
        // Only the Facebook button has its own handler; the other four buttons share
        // OnAuthenticateInGCHandler.
        Events.Map(FacebookButton.onClick, OnTopFBButtonHandler);
        Events.Map(GCButtonIos.onClick, OnAuthenticateInGCHandler);
		Events.Map(GCButtonAndroid.onClick, OnAuthenticateInGCHandler);
        Events.Map(AmazonButton.onClick, OnAuthenticateInGCHandler);
		Events.Map(MsaButton.onClick, OnAuthenticateInGCHandler);
    }

    protected override void PrepareBindings()
    {
        // Each view-model flag drives one widget property below, and the setter shows or hides the
        // matching button. The getters read activeSelf, so they report the button's own active
        // flag, not whether its parents are active.
        Bind(() => VisibleFBButton, a => a.IsFacebookVisible);
        Bind(() => GCIosButtonVisible, a => a.IsIosVisible);
		Bind(() => GCAndroidButtonVisible, a => a.IsGGSVisible);
        Bind(() => AmazonButtonVisible, a => a.IsAmazonVisible);
		Bind(() => MsaButtonVisible, a => a.IsMsaVisible);
    }
		
	public bool MsaButtonVisible
	{
		get
		{
			return MsaButton.gameObject.activeSelf;
		}
		set
		{
			NGUITools.SetActive(MsaButton.gameObject, value);
		}
	}

    public bool AmazonButtonVisible
    {
        get
        {
            return AmazonButton.gameObject.activeSelf;
        }
        set
        {
            NGUITools.SetActive(AmazonButton.gameObject, value);
        }
    }

	public bool GCAndroidButtonVisible
	{
		get
		{
			return GCButtonAndroid.gameObject.activeSelf;
		}
		set
		{
			NGUITools.SetActive(GCButtonAndroid.gameObject, value);
		}
	}

    public bool GCIosButtonVisible
    {
        get
        {
            return GCButtonIos.gameObject.activeSelf;
        }
        set
        {
            NGUITools.SetActive(GCButtonIos.gameObject, value);
        }
    }

    public bool VisibleFBButton
    {
        get
        {
            return FacebookButton.gameObject.activeSelf;
        }
        set
        {
            NGUITools.SetActive(FacebookButton.gameObject, value);
        }
    }

    protected override void OnDispose()
    {
        base.OnDispose();

        GCButtonIos.onClick = null;
		GCButtonAndroid.onClick = null;
        FacebookButton.onClick = null;
        AmazonButton.onClick = null;
    }

    private void OnTopFBButtonHandler()
    {
        ViewModel.TopFBButtonHandler();
    }

    /// <summary>
    /// This handler serves four buttons. The authentication service, not this widget, decides
    /// whether a tap logs in, logs out or opens a platform page.
    /// </summary>
    private void OnAuthenticateInGCHandler()
    {
        ViewModel.AuthenticateInGCHandler();
    }

    public override ViewType ViewType
    {
        get
        {
            return ViewType.ChildComponent;
        }
    }
}
