/*
 * Keeps a table of named hint actions that quest hints run by name, and offers helpers that point
 * the player at map objects. ShowMapObjectView picks the view nearest the camera's look point,
 * follows a dragon to its location, may open that object's screen, moves the camera there and can
 * highlight a button. Distances are squared, and views without a game instance are skipped in
 * every distance check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Quest hint supplier of general actions.
/// QuestHint model is to hard. 
/// We must packet logic of every quest sample into class 
/// that show palce of objects (screen or camera moving) or highlight some gui elements.
/// </summary>
public class QuestHintPool : ServiceBase, IQuestHintPool
{
    /// <summary>
    /// Maps an action name to its delegate; each name has one entry, and a later registration
    /// replaces the earlier one.
    /// </summary>
    private readonly Dictionary<string, HintAction> mActionPool = new Dictionary<string, HintAction>();

    public QuestHintPool()
    { }

    public IMapView MapView
    {
        get { return Use<IMapView>(); }
    }

    public IGameCamera GameCamera
    {
        get { return Use<IGameCamera>(); }
    }

    /// <summary>
    /// Execute action by key, 
    /// If no action by key => throw exception
    /// </summary>
    public void Execute(string _actionName, Dictionary<string, string> _paarms)
    {
        HintAction handler;

        if (!mActionPool.TryGetValue(_actionName, out handler))
        {
            throw new Exception(string.Format("No hint action with name '{0}'", _actionName));
        }

        handler(_paarms);
    }

    /// <summary>
    /// Add action
    /// </summary>
    public void AddAction(string _actionName, HintAction _action)
    {
        // Re-adding a name overwrites its action instead of throwing as Dictionary.Add would.
        if (mActionPool.ContainsKey(_actionName))
        {
            mActionPool[_actionName] = _action;
        }
        else
        {
            mActionPool.Add(_actionName, _action);
        }
    }

    /// <summary>
    /// Clear pool
    /// </summary>
    public void Clear()
    {
        mActionPool.Clear();
    }

    public void GoToMarket(string _category = null, string _filter = null, string _typeId = null)
    {
        var mdm = GuiManager.I.ShowDialog<DialogMarketMediatorBase>();
        mdm.Init(_category, _filter, _typeId, true);
    }

	public IObjectView ShowMapObjectView(IEnumerable<IObjectView> _views, bool _showScreen = true, string _targetElementName = null)
    {
        if (_views == null)
        {
			return null;
        }

		// Null when every view lacks a game instance, so nothing is shown.
		var view = GetNearestView(_views);
		if (view == null)
        {
			return null;
		}

		// A dragon is not focused itself: its model's LocationId selects the map view of the place
		// it sits in, and that view is shown and returned.
		if (view is DragonObjectView)
		{
			var dragonLocId = ((DragonObjectModel)view.Model).LocationId;
			view = MapView.GetView(dragonLocId);
		}

		var mapObjectView = (IMapObjectView)view;
		if(mapObjectView == null)
		{
			return null;
		}

		if(_showScreen && CanShowScreen(mapObjectView))
        {
            mapObjectView.ShowScreen();
        }

        mapObjectView.MoveCamera(GameCamera);

        if (!string.IsNullOrEmpty(_targetElementName))
        {
            HighlightUIButton(_targetElementName);
        }

        return view;
    }

	bool CanShowScreen(IMapObjectView mapObjectView)
	{
		// Habitats always open their screen; any other object opens its screen only while the
		// player is at home and the object is not in the building state.
		return (Use<ISocialManager> ().IsAtHome && mapObjectView.Model.StateId != Consts.ObjectState.BUILDING)
			|| mapObjectView is HabitatMapObjectView;
	}

    public IObjectView GetNearestView(IEnumerable<IObjectView> _views)
    {
        IObjectView nearestView = null;
        var nearestDistance = float.MaxValue;

        foreach (var view in _views)
        {
            if (view.GameInstance == null)
            {
                continue;
            }

            // Squared distance from the camera's look point; an offset of (3, 0, 4) gives 25, and
            // comparing 25s orders views the same as comparing 5s.
            var distance = (Use<ICameraPlaneMover>().LookToPoint - view.GameInstance.transform.position).sqrMagnitude;
            if (nearestDistance > distance)
            {
                nearestDistance = distance;
                nearestView = view;
            }
        }

        return nearestView;
    }

    public List<IObjectView> GetListNearestView(IEnumerable<IObjectView> _views)
    {
        var allItems = new List<KeyValuePair<IObjectView, float>>();

        foreach (var view in _views)
        {
            if (view.GameInstance == null)
            {
                continue;
            }

            var distance = (Use<ICameraPlaneMover>().LookToPoint - view.GameInstance.transform.position).sqrMagnitude;

            allItems.Add(new KeyValuePair<IObjectView, float>(view, distance));
        }

        // Sorts by ascending distance: each pass swaps the first out-of-order neighbour pair and
        // starts over, ending when a full pass finds none. Only strictly smaller values move
        // forward, so equal distances keep their input order. Example: 9, 4, 1 becomes 4, 9, 1,
        // then 4, 1, 9, then 1, 4, 9.
        var done = false;
        while (!done)
        {
            done = true;
            for (var i = 1; i < allItems.Count; i++)
            {
                var preview = allItems[i - 1];
                var current = allItems[i];
                if (current.Value < preview.Value)
                {
                    allItems[i - 1] = current;
                    allItems[i] = preview;
                    done = false;
                    break;
                }
            }
        }

        var result = new List<IObjectView>();
        foreach (var item in allItems)
        {
            result.Add(item.Key);
        }

        return result;
    }

    /// <summary>
    /// Highlight button with name.  
    /// </summary>
    public static void HighlightUIButton(string _targetElementName)
    {
        // Searches only the current screen's component tree, and only the first button whose
        // GameObject name matches is highlighted.
        var buttons = GuiManager.I.Screen.Current.Component.GetComponentsInChildren<UIButton>();
        foreach (var button in buttons)
        {
            if (button.gameObject.name == _targetElementName)
            {
                NGUIHelper.Highlight(button.gameObject);
                break;
            }
        }
    }
}
