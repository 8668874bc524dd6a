/*
 * Holds a guide target Transform plus key requisites, stored as a list of key groups that are each
 * a list of KeyData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;

[Serializable]
public class StarGuideTargetData
{
    [Tooltip("The target to be pointed at")]
    public Transform target;

    [HideInInspector]
    public List<KeyData> keysToCompleteObjective;

    public List<KeyList> keyRequisites;
    [Serializable]
    public class KeyList
    {
        public List<KeyData> keyGroup;
    }
}
