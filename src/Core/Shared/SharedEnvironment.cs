// Shared-logic bridge: the C# face (ISharedEnvironment) of the shared logic's
// environment: the server clock, commit and rollback.
namespace CoreShared
{
    public class SharedEnvironment : ISharedEnvironment
    {
        private readonly SharedLogic.IEnvironment _environment;

        public SharedEnvironment(SharedLogic.IEnvironment environment)
        {
            _environment = environment;
        }

        public double GetServerTimeNow()
        {
            return _environment.getTime();
        }

        public void SyncTime(double serverTimeNow)
        {
            _environment.setTime(serverTimeNow);
        }

        public void Commit()
        {
            _environment.commit();
        }

        public void Rollback()
        {
            _environment.rollback();
        }
    }
}
