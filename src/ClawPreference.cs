/*
 * Counts clicks toward a randomly sized target and keeps progress as JSON in PlayerPrefs. Click
 * works on the first stored item, creating one when none exists. It returns true once the item's
 * count reaches its target, and the item is then dropped. CleanClawPreference drops every item
 * while no claw event is active. SetKey should come first, because each save writes under that
 * key.
 */
using System;
using System.Linq;
using GameData.Definitions;
using GameData.Definitions.Events;
using Newtonsoft.Json;
using UnityEngine;
using Utils;

public class ClawPreference
{
    public ClawPreferenceItem[] Claws;
    private string _key;

    public ClawPreference()
    {
        Claws = new ClawPreferenceItem[] { };
    }

    public bool Click(Definitions defs)
    {
        var item = Claws.FirstOrDefault();
        if (item == null)
        {
            // Fallback target of 1 to 4 clicks, kept when the definition's bounds are unset or
            // inverted.
            int needClicks = new System.Random().Next(1, 5);
            ClawDefinition clawDef = defs.Claw;
            if (clawDef.MinClicks > 0 && clawDef.MaxClicks > 0 && clawDef.MinClicks <= clawDef.MaxClicks)
            {
                // The integer Range leaves out its maximum, so MinClicks 3 and MaxClicks 6 give 3,
                // 4 or 5.
                needClicks = UnityEngine.Random.Range(clawDef.MinClicks, clawDef.MaxClicks);
            }
           
            item = new ClawPreferenceItem();
            item.NeedClicks = needClicks;
            item.CurrentClicks = 0;
            Array.Resize(ref Claws, Claws.Length + 1);
            Claws[Claws.Length - 1] = item;
            DebugLogs.D.Log("Preferences", "Create preference item for claw key:" + _key);
        }

        item.CurrentClicks++;
        // Saves on every click so progress outlasts a restart.
        Save();
        DebugLogs.D.Log("Preferences", string.Format("Click for claw: {0}/{1}", item.CurrentClicks, item.NeedClicks));
        if (item.CurrentClicks >= item.NeedClicks)
        {
            RemoveClawPref(item);
            Save();
            return true;
        }
        
        return false;
    }

    private void RemoveClawPref(ClawPreferenceItem item)
    {
        // The item must appear in Claws exactly once, because the new array is one slot shorter.
        var newList = new ClawPreferenceItem[Claws.Length - 1];
        var index = 0;
        foreach (var claw in Claws)
        {
            if (claw != item)
            {
                newList[index++] = claw;
            }
        }
        Claws = newList;
    }

    public void CleanClawPreference(IActiveEventsHolder holder)
    {
        if (holder.GetActiveEvent(GameData.Definitions.EventManager.EventTypes.claw) != null)
        {
            return;
        }
        // Loops over a copy because each RemoveClawPref call replaces Claws.
        var items = Claws.ToArray();
        if (items.Length > 0)
        {
            DebugLogs.D.Log("Preferences", "Remove preference for hidden event claws");
            foreach (var clawItem in items)
            {
                RemoveClawPref(clawItem);
            }
            Save();
        }
    }

    public void Save()
    {
        var value = JsonUtils.Serialize(this, Formatting.None);
        PlayerPrefs.SetString(_key, value);
        DebugLogs.D.Log("Preferences", "Saved claw preference: " + value + " key:" + _key);
    }

    public void SetKey(string key)
    {
        _key = key;
    }
}

public class ClawPreferenceItem
{
    public int CurrentClicks;
    public int NeedClicks;
}
