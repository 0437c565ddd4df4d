/*
 * Internal contract for scene objects that report a visibility flag.
 */
using UnityEngine;

internal interface ISceneObject
{
    bool IsVisible { get; }
}
