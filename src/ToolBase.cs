/*
 * Base for map tools, holding the map view and the action dispatcher. ToolDone first tears down
 * tool effects, then notifies OnToolDone subscribers with the result.
 */
using System;

/// <summary>
/// Base class for map editing tools
/// </summary>
public class ToolBase
{
	public event Action<bool> OnToolDone;
	
	public bool IsConfirmReady { get; protected set; }

	protected MapView mMapView;
	protected IActionEventListener mActionEventDispatcher;

	public ToolBase(MapView _mapView, IActionEventListener _actionEventDispatcher)
	{
		// Tools start ready to confirm; subclasses may clear this through the protected setter.
		IsConfirmReady = true;
		mMapView = _mapView;
		mActionEventDispatcher = _actionEventDispatcher;
	}

	public virtual void AdditionalAction(AdditionalAction _action)
	{
	}
	
	public virtual void ToolDone(bool _value)
	{
		DestroyToolEffects();

		if (OnToolDone != null)
		{
			OnToolDone(_value);
		}
	}

	public virtual void CreateToolEffects()
	{
	}

	public virtual void DestroyToolEffects()
	{
	}
}
