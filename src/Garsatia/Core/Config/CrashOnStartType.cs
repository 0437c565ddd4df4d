/*
 * Crash-on-start test modes; Disabled is 0, so an unset value selects Disabled.
 */
namespace Garsatia.Core.Config
{
    public enum CrashOnStartType
    {
        Disabled = 0,
        NativeBeforeInit = 1,
        NativeAfterInit = 2,
        Managed = 3,
        Memory = 4
    }
}
