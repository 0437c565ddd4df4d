/*
 * CanShowAd and TryShowAd both report a CantShowReason, whose first member None is the zero value;
 * IsAvailable gives a plain bool, and AdShown hands subscribers an AdShowResult while AdShowing
 * carries nothing.
 */
namespace UnityAds {
	using System;
	using Assets.Scripts.GameData.Definitions.CommonDefinition;
	
	
	public enum CantShowReason {
		None,
		AlreadyShowing,
		AdsNotReady,
		AdsNotSupportedOnThisPlatform,
		AdsNotInitialized,
		NotAvailableOnThisBuild,
		SharedLogicCheckFailed,
		DisabledThroughConfig,
		TimedOut
	}
	
	public interface IUnityAdsService : IModelService, IServiceBase {
		event System.Action<AdShowResult> AdShown;
		
		event System.Action AdShowing;
		
		CantShowReason CanShowAd(UnityAdDefinition adDefinition);
		
		bool IsAvailable(UnityAdDefinition adDefinition);
		
		CantShowReason TryShowAd(UnityAdDefinition adDefinition);
	}
}
