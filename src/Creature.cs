using UnityEngine;

/// <summary>
/// A dragon's figure on the map: its growth (1 for a hatchling, 0 when grown), whether it has evolved,
/// how it moves and the zone it roams.
/// </summary>
public class Creature : MonoBehaviour
{
    public enum MoveState
    {
        IDLE,
        WALK,
    }

    public float Grow { get; set; }
    public bool Evolved { get; private set; }
    public MoveState State { get; private set; }
    public Zone Zone { get; set; }
    public bool SavesAnimation { get; private set; }

    public void Evolve()
    {
        Evolved = true;
    }

    public void SetState(MoveState state)
    {
        State = state;
    }

    public void RemoveZone()
    {
        Zone = null;
    }

    public void ShouldSaveAnimation(bool save)
    {
        SavesAnimation = save;
    }
}
