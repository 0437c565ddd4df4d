/// <summary>
/// Generates names per type id and tracks names as used or released.
/// </summary>
public interface INameGenerator : IModelService, IServiceBase {
    bool IsNameUsed(string _name);

    string GenerateName(string _typeId);

    void UseName(string _name);

    void ReleaseName(string _name);
}
