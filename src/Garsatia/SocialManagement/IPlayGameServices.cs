/*
 * Contract with a single call, CheckGifts, which returns a GiftCheckResult.
 */
namespace Garsatia.SocialManagement
{
    public interface IPlayGameServices : IServiceBase
    {
        GiftCheckResult CheckGifts();
    }
}
