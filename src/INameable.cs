/// <summary>
/// Exposes an object's name and whether names must be generated for it.
/// </summary>
public interface INameable {
    bool NeedGenerateNames {
        get;
    }

    string Name {
        get;
    }
}
