// MouseHandler: receives NGUI's OnPress message on its object and reports each press and release.
using System;
using UnityEngine;

public class MouseHandler : MonoBehaviour
{
    public event Action<MouseHandler> OnPressed;

    public bool IsPressed { get; private set; }

    void OnPress(bool isPressed)
    {
        IsPressed = isPressed;
        if (OnPressed != null)
            OnPressed(this);
    }
}
