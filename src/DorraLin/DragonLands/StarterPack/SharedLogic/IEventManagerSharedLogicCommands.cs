/*
 * Declares state-changing calls: StartEvent and EndEvent take EventArguments, and
 * DeleteExpiredQiests takes nothing and returns nothing.
 */
namespace DorraLin.DragonLands.StarterPack.SharedLogic {
	using DorraLin.DragonLands.StarterPack.Models;
	using DorraLin.DragonLands.EventManager.Models;
	
	
	internal interface IEventManagerSharedLogicCommands : IModelService, IServiceBase {
		void StartEvent(EventArguments args);
		
		void EndEvent(EventArguments args);
		
		void DeleteExpiredQiests();
	}
}
