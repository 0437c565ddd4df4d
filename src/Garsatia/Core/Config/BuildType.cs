using System;

namespace Garsatia.Core.Config
{
    /// <summary>
    /// Combine members with bitwise OR and test them with HasFlag. Develop, Alpha and NN_KIDS are
    /// the old Config.BuildType members, joined here; none of them is in Mobile.
    /// </summary>
    [Flags]
    public enum BuildType
    {
        iOS = 1,
        iOSHD = 2,
        Android = 8,
        Amazon = 16,
        Web = 32,
        iOS_INT = 64,
        iOS_INT_HD = 128,
        Android_INT = 256,
        Wp = 512,
        Wp_INT = 1024,
        Develop = 4,
        Alpha = 2048,
        NN_KIDS = 4096,
        /// <summary>
        /// 2011 = 1024+512+256+128+64+16+8+2+1: every flag except Web (32).
        /// </summary>
        Mobile = 2011,
    }
}
