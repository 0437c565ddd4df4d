/*
 * Decides which market items get a new label, reacts to level-up, saves, and raises Updated.
 */
using System;

public interface IMarketNewLabelHandler : IViewService, IModelService, IServiceBase {
    event Action Updated;
    void HandleOnLevelUp();
    bool ShouldAddNewLable(BaseDefinition def);

    void Save();

    void MarkElementKnown(ObjectDefinition objectDefinition);
}
