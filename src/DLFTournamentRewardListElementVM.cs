/*
 * View model adding nothing; its constructor forwards container and factory to ViewModelBase.
 */
using UnityEngine;

public class DLFTournamentRewardListElementVM : ViewModelBase {
	
	public DLFTournamentRewardListElementVM(IServiceContainer container, IViewModelFactory factory)
		: base(container, factory) {
	}

}
