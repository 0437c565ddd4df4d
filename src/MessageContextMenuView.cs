/*
 * Dialog view of a per-message context menu with a visit button and a mute toggle, whose labels
 * are bound from MessageContextMenuViewModel. Button clicks call into the view model and then
 * close the menu. Muting a user who is not yet muted starts a confirmation scenario instead. Input
 * caught outside the menu arrives through OnInput, which closes it and can pass a click through to
 * items beneath.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uGUI.Carousel;

[MediatorUguiAttribute(0.0f)]
[PlatformSpecificViewAttribute(Garsatia.Core.Config.RunPlatform.All, typeof(MessageContextMenuView), "MessageContextMenu")]
public class MessageContextMenuView : View<MessageContextMenuViewModel>, IBlockerInputHandler {

	#region Serialized Fields

	[SerializeField]
	private Button btnVisit;

	[SerializeField]
	private Button btnMute;

	[SerializeField]
	private Text lblVisit;

	[SerializeField]
	private Text lblMute;

	#endregion

	#region Constructors

	public MessageContextMenuView() {}

	#endregion

	#region Properties

	public override ViewType ViewType {
		get { return ViewType.Dialog; }
	}

	public string LabelButtonVisit {
		get { return lblVisit.text; }
		set { lblVisit.text = value; }
	}

	public string LabelButtonMute {
		get { return lblMute.text; }
		set { lblMute.text = value; }
	}

	#endregion

	#region Methods

	public override void OnCreate () {
		base.OnCreate ();

		btnVisit.onClick.AddListener(Visit);
		btnMute.onClick.AddListener(Mute);
		// Moves the menu to the end of its parent's children so it draws above its siblings.
		transform.SetAsLastSibling ();
	}

	public void OnInput (BlockerInputEventArgs data) {
		// Only pointer clicks and drags with a click count of at least one are handled; any other
		// event leaves the menu open.
		if (data.EventData.clickCount < 1 || (data.Type != EventTriggerType.PointerClick && data.Type != EventTriggerType.Drag))
			return;

		if (data.Type ==  EventTriggerType.PointerClick)
			ThrowClick ();

		Close ();
	}

	protected override void PrepareBindings () {
		base.PrepareBindings ();
		Bind(() => LabelButtonVisit, vm => vm.LabelButtonVisit);
		Bind(() => LabelButtonMute, vm => vm.LabelButtonMute);
	}

	protected void ThrowClick () {
		PointerEventData inputData = new PointerEventData(EventSystem.current);
		inputData.position = Input.mousePosition;
		List<RaycastResult> hit = new List<RaycastResult>();
		EventSystem.current.RaycastAll(inputData, hit);
		foreach (RaycastResult result in hit) {
			// The clickable component is looked up on the hit object's parent, not the hit object
			// itself. Hits without one are skipped, and every matching parent receives OnClick.
			IThrowClickable obj = result.gameObject.transform.parent.gameObject.GetComponent<IThrowClickable>();
			if (obj == null)
				continue;
			obj.OnClick();
		}
	}

	#endregion

	#region Event hendlers

	private void Visit () {
		ViewModel.Visit ();
		Close ();
	}

	private void Mute () {
		// An already muted user is unmuted at once, without confirmation.
		if (ViewModel.InBanned ()) {
			ViewModel.Mute ();
			Close ();
		} else {
			MuteWithDialogScenarioViewModel vm = ViewModel.CreateMuteScenarioVm();
			MuteWithDialogScenario scenario = Use<IGuiManager> ().CreateView<MuteWithDialogScenario>(null, null, vm);
			Use<IScenarioService> ().StartScenario(scenario);
			Close ();
		}
	}

	#endregion
}
