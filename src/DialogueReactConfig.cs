/*
 * Holds four lists of dialogue lines used as reactions in an upgrade shop; the asset has no
 * behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogueReactConfig : ScriptableObject
{
    [Header("[ Kidd Cat Equipment Upgrade Shop ]")]
    public List<Line> introReactTable = new List<Line>();       //- 介紹對話
    public List<Line> notEnoughResourcesReactTable = new List<Line>();      //- 元素材料不足時選項點了無反應時
    public List<Line> lockBreakReactTable = new List<Line>();       //- 解鎖新強化路徑解鎖時
    public List<Line> equipmentLevelupReactTable = new List<Line>();    //- 裝備升級後對話泡泡時
}
