/*
 * Service asked to show the rate-us dialog; the Try prefix means a call may end without showing
 * it.
 */
namespace Assets.Scripts.Common.Services {
    public interface IRateUsShowSerivce : IServiceBase {
        void TryShowRateUsDialog();
    }
}
