using UnityEngine;

public enum DamageFormulaType
{
    SUBTRACTIVE_DEF,
    MULTIPLICATIVE_DEF,
    HYBRID_SUBTRACTIVE_MULTIPLICATIVE,
    /// <summary>
    /// Applies pow and square root separately to the defense reduction.
    /// </summary>
    HYBRID_POW_SUBTRACTIVE_MULTIPLICATIVE, // this combines pow and sqt applying them on def reduction value separately
}
