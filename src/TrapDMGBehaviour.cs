/*
 * Empty component that only marks its object as implementing IRetainGameObject.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;
using UnityEngine.Events;

public class TrapDMGBehaviour : MonoBehaviour,IRetainGameObject {

} 
