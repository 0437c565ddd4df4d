// Google Play Games service: the friends invited through it. The sign-in stand-in is never signed in, so no invite was made.
namespace Garsatia.SocialManagement
{
    public static class GpgService
    {
        public static bool IsFriendInvited(string hybridId)
        {
            return false;
        }
    }
}
