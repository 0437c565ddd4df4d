/*
 * Persists the per-type sessions and the last chosen id in PlayerPrefs, loading both in the
 * constructor and writing them back only in Save. Authenticators read and replace sessions through
 * the indexer; Clear wipes both keys and memory at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one session per IdType. They are stored in PlayerPrefs "authKeys" as groups of four:
/// type/id/sessionId/authKey. Example: "FAGJJTCG/00/r5/b0/IODG_GBGILZ/z1/y7/l3" loads two sessions.
/// </summary>
public class IdStorage
{
    private Dictionary<IdType, DLSession> mIds;
    private string mLastId;
    private string mDeviceGuid;

    public IdStorage()
    {
        this.mIds = new Dictionary<IdType, DLSession>();
        if (PlayerPrefs.HasKey("LastId"))
        {
            this.mLastId = PlayerPrefs.GetString("LastId");
        }
        if (PlayerPrefs.HasKey("authKeys"))
        {
            string[] strArray = PlayerPrefs.GetString("authKeys").Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (strArray.Length == 0)
            {
                return;
            }
            // A count not divisible by four is only logged; the loop reads whole groups and
            // ignores the remainder. Example: 9 fields load two sessions and skip the last field.
            if ((strArray.Length % 4) != 0)
            {
                DebugLogs.D.LogError("Loading", "Wrong auth keys count", new object[0]);
            }
            for (int i = 0; i < (strArray.Length / 4); i++)
            {
                DebugLogs.D.Log("Social", strArray[i * 4], new object[0]);
                // Enum.Parse throws on a name that is not an IdType member, and Add throws if a
                // type appears twice.
                IdType key = (IdType) Enum.Parse(typeof(IdType), strArray[i * 4]);
                string id = strArray[1 + (i * 4)];
                string sessionId = strArray[2 + (i * 4)];
                string authKey = strArray[3 + (i * 4)];
                this.mIds.Add(key, new DLSession(id, authKey, sessionId, key));
            }
            DebugLogs.D.Log("Social", "Auth keys loaded. Count:" + this.mIds.Count, new object[0]);
            // Fills each missing IdType with an empty session, but only when authKeys is present
            // and non-empty; otherwise the dictionary starts empty and the indexer supplies empty
            // sessions on demand.
            foreach (IdType idType in Enum.GetValues(typeof(IdType)))
            {
                if (!this.mIds.ContainsKey(idType))
                {
                    this.mIds[idType] = new DLSession(idType);
                }
            }
        }
    }

    public void Clear()
    {
        PlayerPrefs.DeleteKey("authKeys");
        PlayerPrefs.DeleteKey("LastId");
        this.mIds.Clear();
        foreach (IdType type in Enum.GetValues(typeof(IdType)))
        {
            if (!this.mIds.ContainsKey(type))
            {
                this.mIds[type] = new DLSession(type);
            }
        }
    }

    /// <summary>
    /// Returns the first stored session whose non-empty Id equals id, in dictionary order; with no
    /// match it returns a default session whose strings are null.
    /// </summary>
    public DLSession getSessionById(string id)
    {
        foreach (KeyValuePair<IdType, DLSession> pair in this.mIds)
        {
            if (!string.IsNullOrEmpty(pair.Value.Id))
            {
                if (id == pair.Value.Id)
                {
                    return pair.Value;
                }
            }
        }
        return new DLSession();
    }

    /// <summary>
    /// Writes only sessions with a non-empty SessionId, so empty and default sessions drop out,
    /// then trims the trailing slash.
    /// </summary>
    public void Save()
    {
        PlayerPreferences.SetPreference("LastId", this.mLastId);
        string authKeys = string.Empty;
        foreach (KeyValuePair<IdType, DLSession> pair in this.mIds)
        {
            if (!string.IsNullOrEmpty(pair.Value.SessionId))
            {
                authKeys = authKeys + string.Format("{0}/{1}/{2}/{3}/", new object[] { pair.Key.ToString(), pair.Value.Id, pair.Value.SessionId, pair.Value.AuthKey });
            }
        }
        authKeys = authKeys.TrimEnd(new char[] { '/' });
        PlayerPreferences.SetPreference("authKeys", authKeys);
    }

    /// <summary>
    /// Reading a missing type returns a fresh empty session without storing it; writing adds or
    /// replaces the entry.
    /// </summary>
    public DLSession this[IdType _id]
    {
        get
        {
            if (this.mIds.ContainsKey(_id))
            {
                return this.mIds[_id];
            }
            return new DLSession(_id);
        }
        set
        {
            if (this.mIds.ContainsKey(_id))
            {
                this.mIds[_id] = value;
            }
            else
            {
                this.mIds.Add(_id, value);
            }
        }
    }

    public string LastId
    {
        get => 
            this.mLastId;
        set
        {
            this.mLastId = value;
        }
    }
}
