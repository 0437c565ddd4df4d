using UnityEngine;
using System;

/// <summary>
/// Provides hinting methods
/// </summary>
public interface IHintManager :IServiceBase
{
    /// <summary>
    /// Occurs when hint created.
    /// </summary>
    event Action<HintData, Component> OnHintCreated;

    /// <summary>
    /// Occurs when hint destroyed
    /// </summary>
    event Action<HintData> OnHintRemoved;

    /// <summary>
    /// Connect _element and _data to allow creating of hints.
    /// </summary>
    /// <param name="_element">Element which on interact should create the hint</param>
    /// <param name="_data">Hint meta data, that will be send to listeners <see cref="OnHintCreated"/>
    /// OnHintRemoved</param>
    void BindHint(Component _element, HintData _data);

    /// <summary>
    /// Removes hintable _element
    /// </summary>
    /// <param name="_element">Element which hint should be removed</param>
    void UnbindHint(Component _element);
}
