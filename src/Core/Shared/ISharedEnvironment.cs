/*
 * Shared-logic environment with server clock reading and syncing, plus Commit and Rollback steps.
 */
namespace CoreShared {
    public interface ISharedEnvironment {

        double GetServerTimeNow();
        void SyncTime(double serverTimeNow);

        void Commit();

        void Rollback();
    }
}
