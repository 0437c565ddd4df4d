/*
 * Works out which connected-network buttons the widget should show, and forwards button taps to
 * social services taken from the container. Facebook visibility depends only on Facebook login.
 * Each other flag needs both a matching SocialCode and a Game Center style login.
 */
using System;
using UnityEngine;

public class ConnectedSNWidgetViewModel : ViewModelBase
{
    public ConnectedSNWidgetViewModel(Container container, IViewModelFactory factory) : base(container, factory) { }

    public bool IsFacebookVisible
    {
        get
        {
            return Use<ISocialUser>().AuthenticatedInFacebook;
        }
    }

	public bool IsMsaVisible
	{
		get
		{
			// Example: with SocialCode WP and AuthenticatedInGameCenter true, this is true, while
			// IsAmazonVisible, IsIosVisible and IsGGSVisible are false.
			return Use<ISocialUser>().SocialCode == SocialNetwork.WP && Use<ISocialUser>().AuthenticatedInGameCenter;
		}
	}

    public bool IsAmazonVisible
    {
        get
        {
            return Use<ISocialUser>().SocialCode == SocialNetwork.AMAZON && Use<ISocialUser>().AuthenticatedInGameCenter;
        }
    }

    public bool IsIosVisible
    {
        get
        {
			return Use<ISocialUser>().SocialCode == SocialNetwork.GC && Use<ISocialUser>().AuthenticatedInGameCenter;
        }
    }

	public bool IsGGSVisible
	{
		get
		{
			return Use<ISocialUser>().SocialCode == SocialNetwork.GGS && Use<ISocialUser>().AuthenticatedInGameCenter;
		}
	}

    public void TopFBButtonHandler()
    {
        Use<ISocialUser>().OpenFanPageUrl();
    }

    public void AuthenticateInGCHandler()
    {
        // The service toggles: when already authenticated it logs out or opens a page, and
        // otherwise it logs in.
        Use<IGcAuthinicateionService>().Authinicate();
    }
}
