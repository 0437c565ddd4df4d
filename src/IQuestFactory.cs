/*
 * Creates a quest from definitions, a quest id and its AJSValue data.
 */
using UnityEngine;

public interface IQuestFactory : IModelService, IServiceBase {
	QuestModel.Quest CreateQuest(Definitions defs, string questId, AJSValue questValue, bool done = false);
}
