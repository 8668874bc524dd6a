/*
 * MonoBehaviour whose only method, Start, has an empty body.
 */
using Entitas;
using Entitas.Unity;
using Gardaro;
using Gardaro.Core;
using ProjectStar;
using UnityEngine;

public class WorldUIManager : MonoBehaviour
{
    private void Start()
    {
    }
}
