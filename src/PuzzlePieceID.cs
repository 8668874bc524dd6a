/*
 * Distinct database entry type for puzzle pieces, adding no members; answer data compares them
 * with ==.
 */
using System;
using UnityEngine;

[Serializable]
public class PuzzlePieceID : GenericDatabaseEntry
{
}
