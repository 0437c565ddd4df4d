/*
 * Supplies display data for a timed button (icon, sprites, title, time text, colour, label effect,
 * sort order) plus update, click and unsubscribe calls; PropertyChanged passes the source and a
 * string.
 */
using System;
using UnityEngine;

public interface ITimedButtonSource
{
    event Action<ITimedButtonSource, string> PropertyChanged;
    
    string IconKey { get; }
    string LayoutSpriteName { get; }
    string Title { get; }
    string TimeLeft { get; }
    bool IsVisible { get; }
    bool LoadIcon { get; }
    string BackgroundSpriteName { get; }
    int Order { get; }
    Color TimeColor { get; }
    UILabel.Effect EffectStyle { get; }
    
    void Update();
    void OnClick();
    void Unsubscribe();
}
