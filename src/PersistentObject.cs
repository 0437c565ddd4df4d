using UnityEngine;

/// <summary>
/// Keeps its GameObject alive across scene loads, so the loaders, senders and platform objects
/// created at the first start survive a reload.
/// </summary>
public class PersistentObject : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
