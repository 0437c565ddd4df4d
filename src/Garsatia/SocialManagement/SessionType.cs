/*
 * Picks and lazily builds the platform-specific user session from the configured build type, then
 * forwards the session receiver, local user and report manager properties to it. The first read of
 * any of those three properties creates the session and registers its local user in the container
 * as ISocialUser. One IdStorage is handed to the created session and is also what SaveState,
 * ClearCache and LastId use, so those work without creating the session.
 */
using Garsatia.Core.Config;

namespace Garsatia.SocialManagement
{
    public class SessionType : ServiceBase, ISessionType
    {
        IUserSessionType _session;
        readonly IdStorage _keyStorage = new IdStorage();

        /// <summary>
        /// Creates session from locator service
        /// </summary>
        /// <param name="container"></param>
        public SessionType(IServiceContainer container)
            : base(container)
        {
        }

        public SessionType()
        {                        
        }
        
        IUserSessionType Session
        {
            get
            {
                // Creation happens once; later reads return the cached session, so the ISocialUser
                // registration below also runs only once.
                if(_session == null)
                {
                    _session = CreateSession();
                    Container.RegisterInstance<ISocialUser>(_session.LocalUser);
                }
                return _session;
            }
        }

        IUserSessionType CreateSession()
        {
            switch (this.Use<IConfig>().BuildTypeId)
            {
                case BuildType.Android:
                case BuildType.Android_INT:
                    return new SessionTypeAndroid(Container, _keyStorage);
                case BuildType.Amazon:
                    return new SessionTypeAmazon(Container, _keyStorage);
                default :
                    // Any build type other than Android, Android_INT or Amazon throws, so a wrong
                    // config fails on the first property read, not at construction.
                    throw new System.Exception("Can not create session. Wrong build type." + this.Use<IConfig>().BuildTypeId);
            }
        }
        
        public ISessionReciever SessionReciever
        {
            get { return Session.SessionReciever; }
        }

        public LocalUser LocalUser
        {
            get { return Session.LocalUser; }
        }

        public SocialReportManager ReportManager
        {
            get { return Session.ReportManager; }
        }

        public void SaveState()
        {
            _keyStorage.Save();
        }


        public void ClearCache()
        {
            DebugLogs.D.Log(DebugTags.Social, "Clear auth cache");
            _keyStorage.Clear();
        }

        public string LastId
        {
            get { return _keyStorage.LastId; }
        }
    }
}
