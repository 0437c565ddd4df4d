/*
 * Platform flags that are combined with OR. All is 63, which is 1+2+4+8+16+32, so it covers all
 * six single flags.
 */
using System;

namespace Garsatia.Core.Config
{
    [Flags]
    public enum RunPlatform
    {
        Develop = 1,
        Android = 2,
        iOS = 4,
        Amazon = 8,
        Web = 16,
        Wp = 32,
        All = 63
    }

}
