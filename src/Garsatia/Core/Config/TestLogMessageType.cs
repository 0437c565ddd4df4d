/*
 * Test log modes from Disabled 0 through ThrowNewException 4.
 */
namespace Garsatia.Core.Config
{
    public enum TestLogMessageType
    {
        Disabled = 0,
        LogWarning = 1,
        LogError = 2,
        LogException = 3,
        ThrowNewException = 4,
    }
}
