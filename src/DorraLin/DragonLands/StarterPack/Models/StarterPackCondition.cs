/*
 * Enumerates three states, Started, Bought and Expired, numbered from zero in that order.
 */
namespace DorraLin.DragonLands.StarterPack.Models {

public enum StarterPackCondition {
	Started,
	Bought,
	Expired
}

}
