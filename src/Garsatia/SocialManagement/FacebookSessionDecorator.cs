/*
 * Wraps another session receiver and, once that receiver delivers a world session, tries to resume
 * the player's Facebook login and match it to that world before passing the session on.
 * SetSessionReceiver must be called first; CreateHybridSession then subscribes to the inner
 * receiver and starts it. After the inner session becomes the authorization info, the world bound
 * to the Facebook id is fetched. Depending on the answer, the session is delivered unchanged, the
 * player is asked to settle a conflict, or the Facebook account is linked to the current world.
 * Each CallReceived here passes the inner session.
 */
using UnityEngine;

namespace Garsatia.SocialManagement
{
public class FacebookSessionDecorator : ASessionReceiverDecorator
{
    private AHybridSessionReceiver _sessionReceiver;
    private DLSession _session;
    private IdStorage _keyStorage;

    public FacebookSessionDecorator(IServiceContainer container) : base(container)
    { }

    public override void SetSessionReceiver(AHybridSessionReceiver receiver, IdStorage keyStorage)
    {
        _sessionReceiver = receiver;
        _keyStorage = keyStorage;
    }

    public override void CreateHybridSession(bool skipAuthentication)
    {
        _sessionReceiver.OnHybridSessionReceived += HybridSessionReceived;
        _sessionReceiver.CreateHybridSession(skipAuthentication);
    }

    private void HybridSessionReceived(DLSession session)
    {
        // пришел ключ сессии
        DebugLogs.D.Log("Social", "* hybrid received");
        _session = session;
        // Makes the inner session the active authorization info before any Facebook request is
        // made.
        Container.Use<IConfig>().SetAuthorizationInfo(_session.SessionId, _session.AuthKey);

        CheckFacebookConnection();
    }

    public override void Uninit()
    {
        ClearCallbacks();
        _sessionReceiver.Uninit();
    }

    public override void OnCancel(ATask task)
    {
        // Cancelled Facebook fetches count toward the inner receiver's failure limit, and any
        // retry it schedules is the inner receiver's own RertyRequest.
        _sessionReceiver.OnCancel(task);
    }

    private void CheckFacebookConnection()
    {
        DebugLogs.D.Log("Social", "resuming session in facebook");
        Use<ISessionType>().LocalUser.ResumeSessionInFacebook((successfull, mixedFlow) =>
        {
            DebugLogs.D.Log("Social", "resume session successful = " + successfull);
            if (!successfull)
            {
                // There is no Facebook session to resume, so the inner session is delivered as is.
                CallReceived(_session);
            }
            else
            {
                DebugLogs.D.Log("Social", "Trying to resume current facebook session: " +
                                          Use<ISessionType>().LocalUser.FacebookId);

                var loader = new JSONLoader(Use<IConfig>().Factory);
                var task = new AuthLoaderTask(loader, Use<ISessionType>().LocalUser.FacebookId, Container);
                task.GetHybridRequest(true);
                task.OnComplete += t =>
                {
                    // A literal null reply means no world is bound to this Facebook id yet, so the
                    // account is linked to the current world.
                    if (loader.RawData != "null")
                    {
                        if (loader.Data.HasProperty("error_code") && loader.Data["error_code"].AsString == "auth_failed")
                        {
							DebugLogs.D.LogWarning("Common", "Facebook login failed");
							CallReceived(_session);
                            return;
                        }

                        DebugLogs.D.Log("Social", "loader.RawData != \"null\"");

                        var mergedId = loader.Data.GetProperty("uid").AsString;
                        var mergedKey = loader.Data.GetProperty("key").AsString;

                        // The Facebook id is bound to another world. A conflict is raised only
                        // when the stored Facebook session belongs to a different Facebook id;
                        // otherwise the current world is kept.
                        if (mergedId != Container.Use<IConfig>().UserHybridId)
                        {
                            if (_keyStorage[IdType.FACEBOOK].Id != Use<ISessionType>().LocalUser.FacebookId)
                            {
                                string message = Locale.Instance.GetString("facebook_relink_message");
                                string yesCaption = Locale.Instance.GetString("continue_play_text");
                                string noCaption = Locale.Instance.GetString("cancel_button");
                                string title = Locale.Instance.GetString("conflict_text");

                                // Captions go in yes-then-no order here, and the result is
                                // inverted below.
                                Container.Use<INativeDialogManager>().ActionListener.ShowYesNoDialog(title, message, yesCaption, noCaption,
                                    resumer =>
                                    {
                                        // After inversion, true logs out of Facebook and keeps the
                                        // current world, and false links the account.
                                        resumer = !resumer;
                                        DebugLogs.D.Log("Social", "resumer callback invoked " + resumer);
                                        if (resumer)
                                        {
                                            // logout FB and run old world
                                            Use<ISessionType>().LocalUser.LogoutFacebook();
                                            CallReceived(_session);
                                        }
                                        else
                                        {
                                            // link FB to old world
                                            LinkFacebookToAccount(mergedId, mergedKey);
                                        }
                                    });
                            }
                            else
                            {
                                CallReceived(_session);
                            }
                        }
                        else
                        {
                            CallReceived(_session);
                        }
                    }
                    else
                    {
                        DebugLogs.D.Log("Social", "loader.RawData == \"null\"");
                        // A null uid and key make the stored Facebook session fall back to the
                        // current world's id and key.
                        LinkFacebookToAccount(null, null);
                    }
                };
                task.OnCancel += OnCancel;
                task.Start();

            }
        });
    }

    /// <summary>
    /// Binds the Facebook id to the world in the current authorization info and records the
    /// Facebook session, storing uid and key instead of the current ones when they are given. The
    /// inner session is delivered on success and on failure.
    /// </summary>
    private void LinkFacebookToAccount(string uid, string key)
    {
        var loader = new JSONLoader(Use<IConfig>().Factory);
        var task = new AuthLoaderTask(loader, Use<ISessionType>().LocalUser.FacebookId, Container);

        DebugLogs.D.Log("Social", "LinkFacebookToAccount: " + Container.Use<IConfig>().UserHybridId);
        
        task.SetHybridRequest(Container.Use<IConfig>().UserHybridId, Container.Use<IConfig>().AuthKey, true);
        task.OnComplete += t =>
        {
            DebugLogs.D.Log("Social", "Facebook account linked to the world");
            _keyStorage[IdType.FACEBOOK] = new DLSession(
                Use<ISessionType>().LocalUser.FacebookId,
                key ?? Container.Use<IConfig>().AuthKey,
                uid ?? Container.Use<IConfig>().UserHybridId, IdType.FACEBOOK
                );
            CallReceived(_session);
        };
        // This cancel handler skips the shared retry counting: a failed link logs out of Facebook
        // and goes on with the current world.
        task.OnCancel += t =>
        {
            DebugLogs.D.Log("Social", "Failed to link FB account to the world. Logging out of fb.");
            Use<ISessionType>().LocalUser.LogoutFacebook();
            CallReceived(_session);
        };
        task.Start();
    }
}
}
