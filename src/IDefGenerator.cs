/*
 * Service that builds BaseDefinition subtypes from a type id and an AJSValue hash, and exposes the
 * build type and the CDN URL.
 */
using Garsatia.Core.Config;

/// <summary>
/// Generator service.
/// </summary>
public interface IDefGenerator : IServiceBase
{
    T GenerateDefinition<T>(string typeId, AJSValue hash) where T : BaseDefinition;
    BuildType BuildTypeId { get; }
    string CdnURL { get; }
}
