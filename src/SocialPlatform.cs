/// <summary>
/// Workflow session type
/// </summary>
public enum SocialPlatform
{
    /// <summary>
    /// Initial non-active type
    /// </summary>
    NONE = 0,
    /// <summary>
    /// Facebook workflow
    /// </summary>
    FB = 1,
    /// <summary>
    /// GameCenter workflow
    /// </summary>
    GC = 2,
    /// <summary>
    /// Google plauy services workflow
    /// </summary>
    GGS = 3,
    /// <summary>
    /// Amazon services workflow
    /// </summary>
    AMAZON = 4,
    /// <summary>
    /// Develop workflow
    /// </summary>
    DEV = 5
}
