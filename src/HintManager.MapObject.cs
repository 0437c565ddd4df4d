// The game's hint manager, its map-object piece.
using UnityEngine;

/// <summary>The map-object form of BindHint; it enters the build with the map object views.</summary>
public partial class HintManager
{
    // A map object's hint is its name, shown while its clickable part is pressed.
    public void BindHint(MapObjectView _view)
    {
        BindHint(_view.GameView.GetComponentInChildren<Clickable>(), _view.Model.Name);
    }
}
