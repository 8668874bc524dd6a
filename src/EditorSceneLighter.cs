/*
 * Empty MonoBehaviour marked ExecuteAlways, so it also runs in edit mode.
 */
using UnityEngine;

[ExecuteAlways]
public class EditorSceneLighter : MonoBehaviour
{

}
