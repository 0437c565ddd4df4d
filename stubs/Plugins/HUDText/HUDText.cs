// Stand-in for the HUD Text add-on of NGUI: HUDText, shows short texts (damage, heal) as child labels that go away after a while.
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    // Seconds a text takes to fade once its stay is over.
    private const float FadeTime = 1f;

    private class Entry
    {
        public UILabel label;
        public float time;
        public float stay;
    }

    private readonly List<Entry> mList = new List<Entry>();

    /// <summary>Shows the text (a number shows with its sign) in the colour, for stayDuration seconds before it fades.</summary>
    public void Add(object obj, Color c, float stayDuration)
    {
        if (!enabled) return;
        string text;
        if (obj is float || obj is int || obj is double)
        {
            float value = System.Convert.ToSingle(obj);
            text = (value < 0f ? "-" : "+") + Mathf.RoundToInt(Mathf.Abs(value));
        }
        else
        {
            text = obj != null ? obj.ToString() : "";
        }
        UILabel label = NGUITools.AddChild<UILabel>(gameObject);
        label.text = text;
        label.color = c;
        mList.Add(new Entry { label = label, time = Time.time, stay = stayDuration });
    }

    private void Update()
    {
        float now = Time.time;
        for (int i = mList.Count - 1; i >= 0; --i)
        {
            Entry e = mList[i];
            float fade = (now - e.time - e.stay) / FadeTime;
            if (fade <= 0f) continue;
            if (fade < 1f)
            {
                e.label.alpha = 1f - fade;
                continue;
            }
            mList.RemoveAt(i);
            NGUITools.Destroy(e.label.gameObject);
        }
    }
}
