/*
 * Declares three queries: CanStartEvent and IsActive answer yes or no for the given
 * EventArguments, while CheckEvents takes no input and returns an EventsCheckResult.
 */
namespace DorraLin.DragonLands.StarterPack.SharedLogic {
	using DorraLin.DragonLands.StarterPack.Models;
	using DorraLin.DragonLands.EventManager.Models;
	
	
	internal interface IEventManagerSharedLogicQueries : IModelService, IServiceBase {
		bool CanStartEvent(EventArguments args);
		
		bool IsActive(EventArguments args);
		
		EventsCheckResult CheckEvents();
	}
}
