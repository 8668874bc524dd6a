/*
 * Cycles an object through positions given as offsets. Awake records the start position and
 * inserts a zero offset at index 0, so the cycle begins at, and returns to, that position.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WayPointController : MonoBehaviour
{
    public List<Vector3> wayPts = new List<Vector3>();

    private Vector3 ownerPos;

    private int currIter = 0;
	private void Awake()
	{
        ownerPos = gameObject.transform.position;
        wayPts.Insert(0, new Vector3(0,0,0));
	}

    public void Reset()
    {
        // Setting -1 makes the following GetNextPos return index 0, the inserted zero offset,
        // which moves the object back to its start.
        currIter = -1;
        var nextPos = GetNextPos();

        gameObject.transform.position = nextPos;
    }

    public Vector3 GetNextPos()
    {
        currIter++;
        // Wraps with modulo: with three authored points the list holds four, so successive calls
        // give indices 0, 1, 2, 3, 0.
        currIter %= wayPts.Count;      

        Vector3 next = wayPts.ElementAtOrDefault(currIter);

        // In play mode offsets are relative to the position recorded in Awake; outside play mode
        // they are relative to the object's current position.
        if (Application.isPlaying)
        {
            return ownerPos + wayPts[currIter];
        }
        else
        {
            return gameObject.transform.position + wayPts[currIter];
        }
        
    }
}
