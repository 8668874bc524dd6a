/*
 * Adds up real elapsed time into twelve indexed buckets. StartLog sets a reference mark, and each
 * LogTime adds the time since that mark to one bucket and then moves the mark. Init must run
 * before any other call, because the list is created there.
 */
using System.Collections.Generic;
using UnityEngine;
using Gardaro;

public class TimeLogger : SingletonMonoBehaviour<TimeLogger>
{
    List<float> timeLogs;
    float lastTime;

    public void Init()
    {
        // Set size to 12
        timeLogs = new List<float>();
        for (int i = 0; i < 12; ++i)
        {
            timeLogs.Add(0.0f);
        }
    }

    public void StartLog()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    public void LogTime(int index)
    {
        // index must be 0 to 11. realtimeSinceStartup ignores time scale, so paused or slowed time
        // still counts.
        timeLogs[index] += (Time.realtimeSinceStartup - lastTime);
        lastTime = Time.realtimeSinceStartup;
    }

    public void PrintAll()
    {
        for (int i = 0; i < timeLogs.Count; ++i)
        {
            Debug.Log("Index: " + i + "  " + timeLogs[i]);
        }
    }

    public void ClearAll()
    {
        for (int i = 0; i < timeLogs.Count; ++i)
        {
            timeLogs[i] = 0.0f;
        }
    }
}
