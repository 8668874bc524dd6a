/*
 * Keeps a static flag that is cleared at load and set once Application.quitting fires.
 */
using UnityEngine;

public static class QuitUtility
{
    public static bool isQuitting = false;

    [RuntimeInitializeOnLoadMethod]
    static void OnStart()
    {
        isQuitting = false;
        Application.quitting += OnQuit;
    }

    private static void OnQuit()
    {
        isQuitting = true;
    }
}
