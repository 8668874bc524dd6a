/*
 * Serializable list of lines shown by a full-screen text splash.
 */
using UnityEngine;

[System.Serializable]
public class FullScreenTextSplashUIInfo
{
    public Line[] contentTable = new Line[1];
}
