using System;
using System.Collections.Generic;
using UnityEngine;

using C2DMTools;
#if UNITY_ANDROID
using Ionic.Zip;
#endif

public enum GameMode
{
    MAP_MODE = 1,
    BATTLE_MODE = 2
}

public enum IOSDialogType
{
	OkDialog = 0,
	YesNoDialog = 1
}

public abstract class SocialReportManager
{
	protected bool mInited = false;
	protected List<string> mAchievementsID = new List<string>();
	protected PlayerModel mPlayer;
	
	public event Action OnNeedSendBatch;
	
	protected SocialReportManager(PlayerModel _player)
	{
		mInited = true;
		
		mPlayer = _player;
		mPlayer.OnValueChanged += HandleOnValueChanged;
	}
	
	public static SocialReportManager CreateInstance(PlayerModel _player)
	{
#if UNITY_IPHONE
		return new SocialReportManagerIOS(_player);
#else
		return new SocialReportManagerAndroid(_player);
#endif
	}
	
	protected virtual void ReportAchievement(string _achievementID)
	{
		HandleAchievement("save_player_achievement", _achievementID);
	}
	
	protected abstract void ReportExperienceToGameCenter(long _experienceValue);
	
	public abstract void UnInit();
	protected abstract void ReportDragonsCountToGameCenter(long _dragonsCount);
	
	public abstract string GetAchievementId(string _achievementID);
	
	public abstract void ResetAchievments();

	protected virtual void HandleOnValueChanged(PlayerModelEvent _playerEvent)
	{
	}
	
	public virtual void OpenGameCenterPlayersPage()
	{
	}
	
	public virtual void OpenGameCenterHomePage()
	{
	}
	
	public virtual void OpenGameCenterRequestsPage()
	{
	}
	
	public virtual void OpenLeaderBoardsPage()
	{
	}
	
	public virtual void OpenExpLeaderBoardsPage()
	{
	}
	
	public virtual void OpenDragonLeaderBoardsPage()
	{
	}

	public virtual void OpenAchievementsPage()
	{
	}
	
	public virtual void SendSupportLetter()
	{
	}
	
	public virtual void SendReportExperienceToGameCenterIfChanged()
	{
	}
  	
  	public void AddAchievementToReport(string _achievementID)
  	{
		D.Log("Try add ACHIEVE to report: " + _achievementID);
		if(!mAchievementsID.Contains(_achievementID))
			mAchievementsID.Add(_achievementID);
  	}
	
	public void Update()
	{
		if(mAchievementsID.Count == 0)
			return;

		List<string> copy = new List<string>(mAchievementsID);
		foreach(string _achivID in copy)
			ReportAchievement(_achivID);
		mAchievementsID.Clear();
	}

	protected abstract void InvokePluginPublishMethod(ActivityStory _streamDefiniton, string _param, bool _explicit = false);
	
	protected abstract void InvokePluginPublishMethod(StreamPost _streamDefiniton, string _param);

	protected void OnGameCenterRecievedAchievementReport(bool _gameCenterResponce, string _achievementId)
	{
		if(!mInited)
			return;
	
		if(_gameCenterResponce)
		{
			HandleAchievement("delete_player_achievement", _achievementId);
		}
	}
	
	private void HandleAchievement(string _command, string _achievementId)
	{
		Dictionary<string, object> _data = new Dictionary<string, object>()
				                           {
											   { "achievement_id", _achievementId }														
				                           };
		mPlayer.ActionEventDispatcher.OnAction(_command, _data);
	}

	public void PublishToFacebookFeed(StreamDefinition _streamDefinition, StreamReason _streamReason, string _actionId = "", bool _explicit = false)
	{

	}
	
	private void InvokeSharingCommand(StreamReason _streamReason, string _actionId)
	{
		D.Log("Action id - " + _actionId + " stream reason - " + _streamReason);
		Dictionary<string, object> _data = new Dictionary<string, object>()
		{
			{ "user_hybrid_id", Config.Instance.UserHybridId }, 
			{ "target_id", Config.Instance.UserHybridId }, 
			{ "network_id", 5 }, 
			{ "stream_type", _streamReason.ToString().ToLower() },
			{ "action_id", _actionId }			
		};
		mPlayer.ActionEventDispatcher.OnAction("share", _data);
	}
	
	private void PublishToFacebook(StreamPost _streamDefiniton, string _postId)
	{
		D.Log("publish to facebook " + _streamDefiniton);
		mPlayer.OptionsModel.OnLastPostIdChanged = null;
		if(SocialManager.Instance.LocalUser.AuthenticatedInFacebook)
		{
			InvokePluginPublishMethod(_streamDefiniton, _postId);
		}
		else
		{
  			SocialManager.Instance.LocalUser.AuthenticateInFacebook(
                      (bool result, bool mixedFlow) =>
                      {
					      if (result)
					      {
							  InvokePluginPublishMethod(_streamDefiniton, _postId);
					      }
                      });
		}
	}
	
	public abstract void SendRequest(string _message, string _userId, string _actionId = null, string _objectId = null);

	public abstract void ReportScore(int _score);

	public static void CrashWithUncaughtException()
	{
		D.LogWarning("Crash generation (:");
	#if UNITY_ANDROID
		SocialReportManagerAndroid.InvokeCrashWithUncaughtException();
	#elif UNITY_IPHONE
		SocialReportManagerIOS.InvokeCrashWithUncaughtException();
	#endif
	}

	private class SocialReportManagerAndroid : SocialReportManagerDevices
	{
		public SocialReportManagerAndroid(PlayerModel _player) : base(_player)
		{
			GPGManager.submitScoreFailedEvent += GpgManagerOnSubmitScoreFailedEvent;
			GPGManager.submitScoreSucceededEvent += GpgManagerOnSubmitScoreSucceededEvent;
			GPGManager.unlockAchievementFailedEvent += GpgManagerOnUnlockAchievementFailedEvent;
			GPGManager.unlockAchievementSucceededEvent += GpgManagerOnUnlockAchievementSucceededEvent;
		}
		
		private string TranslateIdFromIosToAndroid(string _id)
		{
			
			return _id;
		}

		private void GpgManagerOnUnlockAchievementSucceededEvent(string _s, bool _b)
		{
			OnGameCenterRecievedAchievementReport(true, Storage.GetAchievementById(_s));
		}

		private void GpgManagerOnUnlockAchievementFailedEvent(string _s, string _s1)
		{
			OnGameCenterRecievedAchievementReport(false, Storage.GetAchievementById(_s));
		}

		private void GpgManagerOnSubmitScoreSucceededEvent(string _s, Dictionary<string, object> _dictionary)
		{
			D.Log("Report result Succeeded for experience - " + _s);
		}

		private void GpgManagerOnSubmitScoreFailedEvent(string _s, string _s1)
		{
			D.Log("Report result Failed for experience - " + _s + " Reason:" + _s1);
		}

		protected override void ReportExperienceToGameCenter(long _experienceValue)
		{
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter && !Config.Instance.IsAdmin)
			{
				PlayGameServices.submitScore(Storage.GetLeaderBoardId(mLeaderBoardExperience), _experienceValue);
			}
		}

		public override void UnInit()
		{
			base.UnInit();
			GPGManager.submitScoreFailedEvent -= GpgManagerOnSubmitScoreFailedEvent;
			GPGManager.submitScoreSucceededEvent -= GpgManagerOnSubmitScoreSucceededEvent;
			GPGManager.unlockAchievementFailedEvent -= GpgManagerOnUnlockAchievementFailedEvent;
			GPGManager.unlockAchievementSucceededEvent -= GpgManagerOnUnlockAchievementSucceededEvent;
		}

		protected override void ReportDragonsCountToGameCenter(long _dragonsCount)
		{
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter  && !Config.Instance.IsAdmin)
			{
				PlayGameServices.submitScore(Storage.GetLeaderBoardId(mLeaderBoardDragons), _dragonsCount);
			}
		}

		protected override void ReportAchievement(string _achievementID)
		{
			base.ReportAchievement(_achievementID);
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter )
			{
				PlayGameServices.unlockAchievement(Storage.GetAchievementId(TranslateIdFromIosToAndroid(_achievementID)), true);
			}
		}

		public override void OpenGameCenterPlayersPage()
		{
			AndroidJavaObject _current = new AndroidJavaObject("GPGSModule");
			AndroidJavaClass _player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject _activity = _player.GetStatic<AndroidJavaObject>("currentActivity");
			_current.Call("OpenSettings", _activity);
		}
	
		public override void OpenGameCenterHomePage()
		{
			AndroidJavaObject _current = new AndroidJavaObject("GPGSModule");
			AndroidJavaClass _player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject _activity = _player.GetStatic<AndroidJavaObject>("currentActivity");
			_current.Call("OpenGameSettings", _activity);
		}
		
		public override void ResetAchievments()
		{
			D.Log("ResetAchievments not supported.");
		}
		
		public override void OpenLeaderBoardsPage()
		{
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter)
			{
				PlayGameServices.showLeaderboards();
			}
		}
		
		public override void OpenDragonLeaderBoardsPage()
		{
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter)
			{
				PlayGameServices.showLeaderboard(Storage.GetLeaderBoardId(mLeaderBoardDragons),
				                                       GPGLeaderboardTimeScope.AllTime);
			}
			
		}
		
		public override void OpenExpLeaderBoardsPage()
		{
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter)
			{
				PlayGameServices.showLeaderboard(Storage.GetLeaderBoardId(mLeaderBoardExperience),
				                                       GPGLeaderboardTimeScope.AllTime);
			}
		}
		
		public override void OpenAchievementsPage()
		{
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter)
			{
				PlayGameServices.showAchievements();
			}
		}
		
		public override void SendSupportLetter()
		{
			Debug.Log("SocialReportManagerAndroid.SendSupportLetter");

			string _message = MakeSupportLetter();
			string _subject = Locale.Instance.GetString("support_message_title");
			
			string _targetEmail = Locale.Instance.GetString(Config.Instance.IsIntVersion ? "support_android_mail" : "support_android_mail_ru");

			string _attachmentPath = Locator.Container.Use<ILoggerEx>().GetCompressedLogs();

			AndroidJavaObject _current = new AndroidJavaObject("MailSendManager");
			AndroidJavaClass _player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject _activity = _player.GetStatic<AndroidJavaObject>("currentActivity");
			_current.Call("SendMailWithAttachment", _activity, _targetEmail, _subject, _message, _attachmentPath);
		}

		protected override void InvokePluginPublishMethod(ActivityStory _def, string _param, bool _explicit = false)
		{

		}

		protected override void InvokePluginPublishMethod(StreamPost _def, string _param)
		{
			
		}

		public static void InvokeCrashWithUncaughtException()
		{
			IntPtr lvContext = IntPtr.Zero;
			IntPtr lvFunction = IntPtr.Zero;
			var lvResult = JSCore.JSValueToBoolean(lvContext, lvFunction);
		}

		public override void ReportScore(int _score)
		{
		}
	}

	private abstract class SocialReportManagerDevices : SocialReportManager
	{
		protected const string mLeaderBoardExperience = "com.dorralin.dragonlands.experience";
		protected const string mLeaderBoardDragons = "com.dorralin.dragonlands.dragons";
		private long mPlayersExperience = 0;
		private bool mChangedPlayersExperience = false;
		
		private LinkStorage mStorage;
		protected  LinkStorage Storage
		{
			get { return mStorage ?? (mStorage = new LinkStorage()); }
		}

		protected DummyTimer mTimer;
		
		protected SocialReportManagerDevices(PlayerModel _player) : base(_player)
		{
			mPlayersExperience = mPlayer.TotalExp;
			mTimer = Timer.Create<DummyTimer>();
			mTimer.OnTick += OnTimerTick;
		}

		private void OnTimerTick(Timer _timer, float _time)
		{
			Update();
		}

		public override void UnInit()
		{
			mInited = false;
			if(mTimer != null)
			{
				mTimer.OnTick -= OnTimerTick;
			}
			mTimer = null;
		}

		protected override void HandleOnValueChanged(PlayerModelEvent _playerEvent)
		{
			if(_playerEvent.ValueType == PlayerEventType.EXPERIENCE)
			{
				if(_playerEvent.Model.DragonCount != PlayerPreferences.DragonsCount)
				{
					PlayerPreferences.DragonsCount = (int)_playerEvent.Model.DragonCount;
					ReportDragonsCountToGameCenter(_playerEvent.Model.DragonCount);
				}
				
				if (_playerEvent.Model.TotalExp != mPlayersExperience)
				{
					mPlayersExperience = _playerEvent.Model.TotalExp;
					mChangedPlayersExperience = true;
				}
			}
		}

		public override void SendReportExperienceToGameCenterIfChanged()
		{
			if (mChangedPlayersExperience)
			{
				ReportExperienceToGameCenter(mPlayersExperience);
			}
			mChangedPlayersExperience = false;
		}

		protected string MakeSupportLetter()
		{
			string _message = String.Format(Locale.Instance.GetString(Config.Instance.IsIntVersion ? "support_letter_version" : "support_letter_version_ru",
			                                                           Config.Instance.UserHybridId,
			                                                           SystemInfo.deviceModel,
			                                                           Config.Instance.BuildNumber));
			
			return _message;
		}
		
		public override string GetAchievementId(string _achievement)
		{
			return Storage.GetAchievementId(_achievement);
		}
		
		public override void SendRequest(string _message, string _userId, string _actionId = null, string _objectId = null)
		{

		}

		public override void ReportScore(int _score)
		{
		}
	}
	
	private class SocialReportManagerIOS : SocialReportManagerDevices
	{
		public SocialReportManagerIOS(PlayerModel _player) : base(_player)
		{
			UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		}

		public override void UnInit()
		{
			base.UnInit();
		}

		protected override void ReportDragonsCountToGameCenter(long _dragonsCount)
		{
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter )
			{
				UnityEngine.Social.ReportScore(_dragonsCount,
				 							   Storage.GetLeaderBoardId(mLeaderBoardDragons),
				                               (bool _response) =>
				                               {  
					                               D.Log("Report result for dragons - " + _response);
				                               });
			}
		}

		protected override void ReportExperienceToGameCenter(long _experienceValue)
		{
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter )
			{
				UnityEngine.Social.ReportScore(_experienceValue,
				                     Storage.GetLeaderBoardId(mLeaderBoardExperience),
				                               (bool _response) => 
				                               {
												   D.Log("Report result for experience - " + _response + " with value "  + _experienceValue);
				                               });
			}
		}

		protected override void ReportAchievement(string _achievementID)
		{
			base.ReportAchievement(_achievementID);
			string _achievementId = Storage.GetAchievementId(_achievementID);
			if(SocialManager.Instance.LocalUser.AuthenticatedInGameCenter )
			{
				UnityEngine.Social.ReportProgress(_achievementId,
									 			  100,
                                                  (bool _gameCenterResponce) =>
				                                   {
													   OnGameCenterRecievedAchievementReport(_gameCenterResponce, _achievementID);
				                                   });
			}
		}

		public override void ResetAchievments()
		{
			IosInternal._resetAchievements();
		}

		public override void OpenGameCenterPlayersPage()
		{
			Application.OpenURL("gamecenter:/me");
		}
		
		public override void OpenGameCenterRequestsPage()
		{
			Application.OpenURL("gamecenter:/requests");
		}
		
		public override void OpenGameCenterHomePage()
		{
			IosInternal._openDragonLandsPage();
		}

		public override void SendSupportLetter()
		{
			Debug.Log("SocialReportManagerIOS.SendSupportLetter");

			string _message = MakeSupportLetter();
			string _targetEmail = Locale.Instance.GetString(Config.Instance.IsIntVersion ? "support_ios_mail" : "support_ios_mail_ru");
			string _subject = Locale.Instance.GetString("support_message_title");

			string _attachmentPath = Locator.Container.Use<ILoggerEx>().GetCompressedLogs();

			IosInternal._sendSupportLetterWithAttachment(_message, _subject, _targetEmail, _attachmentPath);
		}

		protected override void InvokePluginPublishMethod(ActivityStory _def, string _param, bool _explicit = false)
		{

		}

		protected override void InvokePluginPublishMethod(StreamPost _def, string _param)
		{
			
		}

		public static void InvokeCrashWithUncaughtException()
		{
			IosInternal._crashWithUncaughtException();
		}
	}
}
