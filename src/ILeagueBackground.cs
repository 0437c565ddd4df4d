/*
 * League background contract: particles and background zoom in or out, immediately or not, with
 * optional position, rotation and scale changes, and they move along X or Y. The On methods
 * register UIEventListener delegates for press, drag, click and scroll, and Unsubscribe drops
 * them.
 */
using Guilds.Models;
using UnityEngine;

/// <summary>
/// Provides league background through zoom effect.
/// </summary>
public interface ILeagueBackground
{
    void ZoomParticles(bool zoomOut, bool immediate, Vector3? positionChange = null, Vector3? rotationChange = null,
            Vector3? scaleChange = null);

    void ZoomBackground(bool zoomOut, bool immediate, Vector3? positionChange = null, Vector3? rotationChange = null,
            Vector3? scaleChange = null);

    void ShowParticles(bool show);

    void MoveToDefault();

    /// <summary>
    /// Each move call takes a coordinate together with the delta at which slowdown starts and a
    /// maximum delta.
    /// </summary>
    void MoveParticlesX(float x, float deltaToStartSlowdown, float maxDelta);
    void MoveBackgroundX(float x, float deltaToStartSlowdown, float maxDelta);

    void MoveParticlesY(float y, float deltaToStartSlowdown, float maxDelta);

    void MoveBackgroundY(float y, float deltaToStartSlowdown, float maxDelta);

    void SetActive(bool active);

    void OnPress(UIEventListener.BoolDelegate onPress);
    void OnDrag(UIEventListener.VectorDelegate onDrag);
    void OnClick(UIEventListener.VoidDelegate onClick);
    void OnScroll(UIEventListener.FloatDelegate OnScroll);

    void Unsubscribe();
}
