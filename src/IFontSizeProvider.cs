using UnityEngine;

/// <summary>
/// Provides the size of social networks and system fonts. Windows 8 unfortunately reports the wrong the font size.
/// </summary>
public interface IFontSizeProvider
{
    /// <summary>
    /// Maps a requested font and default size to the size to use.
    /// </summary>
    int GetActualFontSize(string _fontName, int _defaultSize);
}
