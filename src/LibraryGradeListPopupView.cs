/*
 * Popup that lists a dragon's grade items for one library upgrade parameter. Show turns on the
 * blocker and rebuilds the item views from the view model, and a click on the blocker hides it
 * again.
 */
using System.Collections.Generic;
using Garsatia.Gui;
using Garsatia.Core.Config;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

[MediatorUgui(0.5f)]
[PlatformSpecificView(RunPlatform.All, typeof(LibraryGradeListPopupView), "LibraryGradeListPopup")]
public class LibraryGradeListPopupView : View<LibraryGradeListPopupViewModel>
{
	#pragma warning disable 649
	[SerializeField]
	private GameObject ParentForGradeList;
	[SerializeField]
	private UGuiBlockerView Blocker;
	#pragma warning restore 649

	private List<GameObject> gradeList = new List<GameObject>();

	public override ViewType ViewType { get { return ViewType.ChildComponent; } }
	public override void OnCreate()
	{
		base.OnCreate();
		Blocker.OnInput += OnInput;
	}


	public void Show ()
	{
		Blocker.gameObject.SetActive(true);
		// Old item views are destroyed before rebuilding, so repeated Show calls do not stack
		// duplicate rows.
		ClearGradeList ();
		CreateGradeList ();
	}

	public void Hide ()
	{
		// Hiding only deactivates the blocker; the items remain until the next Show clears them.
		Blocker.gameObject.SetActive(false);
	}

	public void OnInput(BlockerInputEventArgs eventData)
	{
		if (eventData.Type == EventTriggerType.PointerClick)
			Hide ();
	}

	void ClearGradeList ()
	{
		foreach (GameObject go in gradeList) {
			Object.Destroy (go);
		}
		gradeList = new List<GameObject> ();
	}

	void CreateGradeList ()
	{
		var vm = ViewModel.CreateDragonGradeItemViewModel ();
		foreach (var item in vm) {
			var view = Use<IGuiManager>().CreateView<LibraryDragonGradeItemView>(ParentForGradeList, null, item);
			// Level 0 items still get a view and are tracked for clearing, but they stay inactive.
			if (item.Level == 0)
				view.gameObject.SetActive (false);
			gradeList.Add (view.gameObject);
		}
	}
}
