/*
 * Counts MTimeToDestruct seconds down each frame, then runs Delegates and destroys the GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeDestructorWithCallback : MonoBehaviour
{
    private float timer;
    public float MTimeToDestruct = 1f;
    public List<EventDelegate> Delegates = new List<EventDelegate>();

    // Use this for initialization
    void Start()
    {
        timer = MTimeToDestruct;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        // A zero or negative MTimeToDestruct fires on the first Update, and the deferred Destroy
        // keeps later frames from repeating it.
        if (timer <= 0f)
        {
            EventDelegate.Execute(Delegates);
            Destroy(this.gameObject);
        }
    }
}
