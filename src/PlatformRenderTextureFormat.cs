/*
 * The two render texture formats to choose from, Argb24 and Rgba16.
 */
using UnityEngine;

public enum PlatformRenderTextureFormat {
    Argb24,
    Rgba16
}
