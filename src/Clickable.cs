// Clickable map object component: takes the clicks on the object, keeps its selected and highlighted state and the shader names it would draw with.
using System;
using UnityEngine;

public class Clickable : MonoBehaviour, IClickable
{
    public string mSelectedShaderName = "Mobile-SelectedBuilding";
    public string mUnselectedShaderName = "Mobile-Diffuse";

    private string mDefaultSelectedShaderName;
    private string mDefaultUnselectedShaderName;

    public event Action<GameInput.InputEvent> OnClick;
    public event Action<GameInput.InputEvent> OnRelease;

    public bool Selected { get; private set; }

    public bool TutorHighlighted { get; private set; }

    /// <summary>The shader the object is drawn with now.</summary>
    public string CurrentShaderName { get; private set; }

    /// <summary>The ground texture of the island under the object, once found.</summary>
    public Texture IslandTexture { get; private set; }

    private void Awake()
    {
        mDefaultSelectedShaderName = mSelectedShaderName;
        mDefaultUnselectedShaderName = mUnselectedShaderName;
        ResetShaders();
    }

    public void Click(GameInput.InputEvent _click)
    {
        if (OnClick != null)
            OnClick(_click);
    }

    public void Release(GameInput.InputEvent _click)
    {
        if (OnRelease != null)
            OnRelease(_click);
    }

    public void Select()
    {
        Selected = true;
        ResetShaders();
    }

    public void Deselect()
    {
        Selected = false;
        TutorHighlighted = false;
        ResetShaders();
    }

    public void EnableTutorHighlight()
    {
        TutorHighlighted = true;
        ResetShaders();
    }

    /// <summary>Draws with the shader for the current state.</summary>
    public void ResetShaders()
    {
        CurrentShaderName = Selected || TutorHighlighted ? mSelectedShaderName : mUnselectedShaderName;
    }

    public void SetDefaultShaders()
    {
        mSelectedShaderName = mDefaultSelectedShaderName;
        mUnselectedShaderName = mDefaultUnselectedShaderName;
        ResetShaders();
    }

    /// <summary>Casts down from _point and takes the texture of the island it meets; false when none.</summary>
    public bool TrySetIslandTextureByRaycast(Vector3 _point)
    {
        foreach (var hit in Physics.RaycastAll(new Ray(_point, -Vector3.up)))
        {
            if (hit.collider.gameObject.layer != LayerMask.NameToLayer("Island"))
                continue;
            var island = hit.collider.GetComponent<Renderer>();
            if (island == null || island.sharedMaterial == null)
                continue;
            IslandTexture = island.sharedMaterial.mainTexture;
            return true;
        }
        return false;
    }
}
