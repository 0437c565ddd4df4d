// Battle log panel on the battle HUD: the latest lines of the battle, newest last;
// it steps aside (hides) while a dialog covers the arena.
using System.Collections.Generic;
using UnityEngine;

public class DLFBattleLogMediator : MonoBehaviour
{
    [SerializeField] private UILabel mMessageLabel;
    [SerializeField] private int mMaxLines = 3;

    private readonly List<string> mLines = new List<string>();

    public bool CheckBattleLogMessageLable()
    {
        return mMessageLabel != null;
    }

    /// <summary>A line repeating the last one replaces it (the turn timer writes one a second).</summary>
    public void Add(string message)
    {
        if (mLines.Count > 0 && Stem(message) != null && Stem(mLines[mLines.Count - 1]) == Stem(message))
            mLines.RemoveAt(mLines.Count - 1);
        mLines.Add(message);
        while (mLines.Count > mMaxLines)
            mLines.RemoveAt(0);
        mMessageLabel.text = string.Join("\n", mLines.ToArray());
    }

    /// <summary>True while a dialog is over the arena: the log hides until it closes.</summary>
    public void checkPosition(bool dialogOpened)
    {
        NGUITools.SetActive(mMessageLabel.gameObject, !dialogOpened);
    }

    /// <summary>The text before the first digit; null for a line with no digit.</summary>
    private static string Stem(string line)
    {
        for (int i = 0; i < line.Length; i++)
            if (char.IsDigit(line[i]))
                return line.Substring(0, i);
        return null;
    }
}
