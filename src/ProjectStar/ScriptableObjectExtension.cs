/*
 * The Clone extension copies a ScriptableObject with Object.Instantiate and keeps the source's
 * name. On a null source it logs an error and returns a new default instance of T instead of
 * throwing.
 */
namespace ProjectStar {
  using UnityEngine;

  public static class ScriptableObjectExtension {
    public static T Clone<T>(this T scriptableObject) where T : ScriptableObject {
      if (scriptableObject == null) {
        Debug.LogError(string.Format("ScriptableObject was null. Returning default {0} object.", typeof(T)));
        return (T)ScriptableObject.CreateInstance(typeof(T));
      }

      T instance = Object.Instantiate(scriptableObject);
      instance.name = scriptableObject.name; // remove (Clone) from name
      return instance;
    }
  }
}
