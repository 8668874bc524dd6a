/*
 * Holds two GameObject references, main and main_Back, on a Game entity.
 */
using Entitas;
using UnityEngine;

[Game]
public class MainSpriteComponent : IComponent {
  public GameObject main;

  public GameObject main_Back;
}
