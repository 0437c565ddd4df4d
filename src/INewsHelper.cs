/*
 * Reports whether news exist and lists the active news banner definitions.
 */
using System.Collections.Generic;

public interface INewsHelper : IServiceBase {
    bool HasNews { get; }

    List<NewsBannerDefinition> GetActiveNews();
}
