/*
 * Lets any model or definition expose a Rarity value through one shared contract.
 */
namespace Common.Models {

	public interface IRarity {
		Rarity Rarity { get; }
	}	
}
