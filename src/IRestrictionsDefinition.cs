/*
 * Read-only restriction properties: three nullable int limits plus required-building names and a
 * description.
 */
using System.Collections.Generic;

public interface IRestrictionsDefinition
{
    int? MinShowLevel { get; }
    int? MinAvailableLevel { get; }
    int? MaxBuilds { get; }
    IEnumerable<string> NeedBuildings { get; }
    string NeedsBuildingDescription { get; }
}
