/*
 * Gives the grade popup one child view model per level of the chosen library upgrade parameter.
 * Each child also receives the dragon model and the parameter, which must be set through the
 * properties before the list is built.
 */
using System.Collections.Generic;
using GameData.Definitions;
using UnityEngine;
using LibraryUpgradesDefinition = GameData.Definitions.LibraryUpgradesDefinition;

public class LibraryGradeListPopupViewModel : ViewModelBase
{
	DragonObjectModel model;
	LibraryUpgradesDefinition.LibraryUpgradeParameter gradeParamater; 
	LibraryUpgradesDefinition.LibraryUpgradeParameterDefinition gradeListDef { get { return Use<IDataCenter>().Definitions.LibraryUpgrades.Parameters [gradeParamater]; } }

	public LibraryGradeListPopupViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
	{
	}

	public DragonObjectModel Model 
	{
		get { return model; }
		set { model = value; }
	}

	public LibraryUpgradesDefinition.LibraryUpgradeParameter GradeParamater 
	{
		get { return gradeParamater; }
		set { gradeParamater = value; }
	}

	public List<LibraryDragonGradeItemViewModel> CreateDragonGradeItemViewModel()
	{
		var list = new List<LibraryDragonGradeItemViewModel> ();
		foreach (var gradeParameter in gradeListDef.Levels) {
			var vm = CreateChildViewModel<LibraryDragonGradeItemViewModel>();
			Children.Add (vm);
			// The link runs both ways: the item is registered as a child here, and this model is
			// added as its parent.
			vm.Parents.Add (this);

			vm.Model = Model;
			vm.GradeParameter = GradeParamater;
			// The level comes from each entry's key in the definition's Levels.
			vm.Level = gradeParameter.Key;
			list.Add (vm);
		}
		return list;
	}
}
