/*
 * Asset base for rules that decide whether an action ID from a user input ID may be processed.
 */
using System;
using UnityEngine;

namespace ProjectStar {

    [Serializable]
    public abstract class InputActionFilter : ScriptableObject {
        public abstract bool CanProcess(int actionID, int userInputID);
    }
}
