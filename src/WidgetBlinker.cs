/*
 * Makes every NGUI widget and uGUI image under this object pulse each frame between its own colour
 * and a darker copy. Each element's colour is recorded the first time it is seen. On destroy the
 * recorded colours are restored, keeping whatever alpha the elements have at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

public class WidgetBlinker : MonoBehaviour
{
    public float Duration = 1;
    public readonly Color FadeColor = new Color(0.7f, 0.7f, 0.7f);

    private Dictionary<UIWidget, Color> _originColorsNgui = new Dictionary<UIWidget, Color>();
    private Dictionary<UnityEngine.UI.Image, Color> _originColorsUgui = new Dictionary<UnityEngine.UI.Image, Color>();

    void Update()
    {
        TryBlinkNgui();
        TryBlinkUgui();
    }

    private void TryBlinkNgui()
    {
        // Children are collected every frame, so widgets added later join the blink with the
        // colour they had when first found.
        var widgets = gameObject.GetComponentsInChildren<UIWidget>();
        foreach (var widget in widgets)
        {
            Color originColor;
            if (!_originColorsNgui.TryGetValue(widget, out originColor))
            {
                _originColorsNgui.Add(widget, widget.color);
                originColor = widget.color;
            }

            // t = |sin(time·π/Duration)| cycles once per Duration seconds. With Duration 1, t is 1
            // at 0.5 s, giving the original colour, and 0 at 1 s, giving the faded one.
            widget.color = LerpColor(originColor, widget.color, Mathf.Abs(Mathf.Sin(Time.time * Mathf.PI / Duration)));
        }
    }

    private void TryBlinkUgui()
    {
        var widgets = gameObject.GetComponentsInChildren<UnityEngine.UI.Image>();
        foreach (var widget in widgets)
        {
            Color originColor;
            if (!_originColorsUgui.TryGetValue(widget, out originColor))
            {
                _originColorsUgui.Add(widget, widget.color);
                originColor = widget.color;
            }

            widget.color = LerpColor(originColor, widget.color, Mathf.Abs(Mathf.Sin(Time.time * Mathf.PI / Duration)));
        }
    }


    /// <summary>
    /// The faded colour scales each channel by FadeColor (0.7 each), so red 1.0 fades to 0.7. Alpha
    /// is copied from the current colour, so blinking never changes transparency.
    /// </summary>
    private Color LerpColor(Color originalColor, Color currentColor, float t)
    {
        var fadedColor = new Color(FadeColor.r*originalColor.r, FadeColor.g*originalColor.g, FadeColor.b*originalColor.b);
        var result = Color.Lerp(fadedColor, originalColor, t);
        result.a = currentColor.a;
        return result;
    }

    /// <summary>
    /// A t of 1 yields the original RGB, which puts the recorded colours back before the blinker is
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        foreach (var originColorPair in _originColorsNgui)
            originColorPair.Key.color = LerpColor(originColorPair.Value, originColorPair.Key.color, 1f);
        _originColorsNgui = null;

        foreach (var originColorPair in _originColorsUgui)
            originColorPair.Key.color = LerpColor(originColorPair.Value, originColorPair.Key.color, 1f);
        _originColorsUgui = null;
    }
}
