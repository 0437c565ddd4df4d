/*
 * Holds quest-hint state: whether a hint is needed, its case, its pool and its parameters.
 */
using System.Collections.Generic;

public interface IQuestHintAction : IViewService, IModelService, IServiceBase {
    bool NeedQuestHint { get; set; }
    QuestHintCases QuestHintCase { get; set; }
    IQuestHintPool Pool { get; set; }
    Dictionary<string, object> Params { get; set; }

}
