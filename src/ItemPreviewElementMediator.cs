// Item preview in the news list (DialogNewsListMediator's grid): a click on it reports its definition through OnItemSelected.
using System;
using UnityEngine;

public class ItemPreviewElementMediator : MonoBehaviour
{
	public Action<ObjectDefinition> OnItemSelected;

	private ObjectDefinition mDefinition;

	public void Init(int _playerLevel, ObjectDefinition _definition)
	{
		mDefinition = _definition;
	}

	private void OnClick()
	{
		if (OnItemSelected != null)
			OnItemSelected(mDefinition);
	}
}
