using System;

namespace Garsatia.SocialManagement
{
    /// <summary>
    /// Provides an api for user authentification in the system
    /// </summary>
    public interface ISessionReciever
    {
        /// <summary>
        /// Invokes listener after session creation finished
        /// </summary>
        event Action<DLSession> OnHybridSessionReceived;

        /// <summary>
        /// Creates authentification session through social network
        /// </summary>
        /// <param name="skipAuthentication"></param>
        void CreateHybridSession(bool skipAuthentication);

        /// <summary>
        /// Clears objects used in session process
        /// </summary>
        void Uninit();
        /// <summary>
        /// Calls task callback about cancel error
        /// to exactly pointed task
        /// </summary>
        void OnCancel(ATask task);
    }

    /// <summary>
    /// Provide locator for session parts
    /// </summary>
    public interface IUserSessionType
    {
        /// <summary>
        /// Getter for facebook authentificate 
        /// </summary>
        ISessionReciever SessionReciever { get; }

        /// <summary>
        /// Getter for core social network user storage
        /// </summary>
        LocalUser LocalUser { get; }

        /// <summary>
        /// Getter for social votes manager
        /// </summary>
        SocialReportManager ReportManager { get; }
    }
}
