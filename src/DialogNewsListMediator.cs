/*
 * Builds an NGUI grid of item preview elements from object definitions. Each element's selection
 * is routed to this mediator's OnItemSelected, and Clear tears the elements down.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class DialogNewsListMediator : MonoBehaviour
{
	#region Actions

	public Action<ObjectDefinition> OnItemSelected;

	#endregion


	#region Fields

	[SerializeField]
	private UIGrid mGrid;

	[SerializeField]
	private UIDraggablePanel mPanel;

	[SerializeField]
	private GameObject mElementPrefab;

	private List<ItemPreviewElementMediator> mElements = new List<ItemPreviewElementMediator>();

	#endregion

	public void Init(List<ObjectDefinition> _elements, int _playerLevel)
	{
		// Clearing first keeps repeated Init calls from stacking old elements.
		Clear();

		var lContainer = mGrid.gameObject;
		
		foreach (ObjectDefinition _element in _elements)
		{
			var lItemPreview = NGUITools.AddChild(lContainer, mElementPrefab);
			var lContainerDepth = NGUITools.CalculateNextDepth(lContainer);

			lItemPreview.AddComponent<UIDragPanelContents>();
			NGUITools.AdjustDepth(lItemPreview, lContainerDepth);

			var lMediator = lItemPreview.GetComponent<ItemPreviewElementMediator>();
			// Combining delegates captures OnItemSelected's current handlers, so handlers assigned
			// after Init don't reach existing elements.
			lMediator.OnItemSelected += OnItemSelected;
			lMediator.Init(_playerLevel, _element);
			
			mElements.Add(lMediator);
		}

		// Layout and scroll reset run once, after all children exist.
		mGrid.Reposition();
		mPanel.ResetPosition();
	}

	public void Clear()
	{
		foreach (var _element in mElements)
		{
			_element.OnItemSelected -= OnItemSelected;
			NGUITools.Destroy(_element.gameObject);
		}
		mElements.Clear();
	}
}
