/*
 * Creates a pool of five world dialogue panel objects at startup, with no teardown step.
 */
using Entitas;
using Gardaro;
using UnityEngine;
using UnityEngine.UI;

public class InitializeUIPanels : IInitializeSystem
{
    private GUIContext GUIContextRef;

    public InitializeUIPanels(Contexts contexts)
    {
        this.GUIContextRef = contexts.gUI;
    }

    public void Initialize()
    {
        SingletonMonoBehaviour<ProjectStar.GameObjectManager>.Instance.CreatePool("WorldDialoguePanel", 5);
    }

}
