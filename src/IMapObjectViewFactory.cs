/*
 * Creates the view that displays a given map object model.
 */
using UnityEngine;

public interface IMapObjectViewFactory
{
	IMapObjectView CreateView(IMapObjectModel _model);
}
