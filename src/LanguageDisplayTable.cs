/*
 * An asset that maps locales to font sets and optional display names, with a default set and two
 * display styles (initial and options). GetLanguageDetails returns a locale's override, filling
 * its null main and primitive fonts from the default, or the default itself when no override
 * exists. SetFallbackFont puts the chosen locale's fonts into single-slot lists and installs those
 * lists as the default fonts' fallback tables. ClearFallbackFont empties those tables.
 */
using ProjectStar.Localization;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using TMPro;
using UnityEngine.Events;

[System.Serializable]
public class LanguageDisplayTable : ScriptableObject
{
  public LanguageDetailsDict overrideLanguageDetails;
  public LanguageDetails defaultLanguageDetails;

  [System.Serializable]
  public class LanguageDetailsDict : UnitySerializedDictionary<Locale, LanguageDetails> { }

  [System.Serializable]
  public class LanguageDisplayInfo
  {
    public Sprite headerDisplaySprite;
    public Sprite backgroundDisplay;
    public Color textDisplayColor;
    public Color gradientDisplayColor;
    public Color lineDisplayColor;
  }

  [System.Serializable]
  public class LanguageDetails
  {
    public TMP_FontAsset fontAsset;
    public TMP_FontAsset primitiveFontAsset;
    public TMP_FontAsset ezcarFontAsset;
    public bool overrideDisplayName;
    public string displayName;

    public LanguageDetails(TMP_FontAsset font, TMP_FontAsset primitive, TMP_FontAsset ezcar)
    {
      this.fontAsset = font;
      this.primitiveFontAsset = primitive;
      this.ezcarFontAsset = ezcar;
    }
  }

  [Header(" [ Display Overwrites Information ] ")]
  public LanguageDisplayInfo initialDisplay;
  public LanguageDisplayInfo optionsDisplay;

  /// <summary>
  /// Single-slot lists that become the default fonts' fallback tables; slot 0 is overwritten on
  /// each locale change instead of new lists being built.
  /// </summary>
  private List<TMP_FontAsset> garamondFallback = new() { null };
  private List<TMP_FontAsset> primitiveFallback = new() { null };
  private List<TMP_FontAsset> ezcarFallback = new() { null };

  public LanguageDetails GetLanguageDetails(Locale key)
  {
    // Returns the shared defaultLanguageDetails object when the locale has no override.
    if (!overrideLanguageDetails.TryGetValue(key, out LanguageDetails returnDetails))
    {
      Debug.Log("No overrides found ... will be using default settings.");
      return defaultLanguageDetails;
    }

    // Writes into the stored override entry, so the filled-in fonts persist on it. ezcarFontAsset
    // is not filled from the default.
    returnDetails.fontAsset = returnDetails.fontAsset == null ? defaultLanguageDetails.fontAsset : returnDetails.fontAsset;
    returnDetails.primitiveFontAsset = returnDetails.primitiveFontAsset == null ? defaultLanguageDetails.primitiveFontAsset : returnDetails.primitiveFontAsset;
    return returnDetails;
  }

  public void SetFallbackFont(Locale locale)
  {
    LanguageDetails languageDetails = GetLanguageDetails(locale);

    // Returns early if the lookup yields null.
    if (languageDetails == null) return;

    // Cache font asset to mount fallback tables
    if (this.garamondFallback == null || this.garamondFallback.Count == 0) this.garamondFallback = new List<TMP_FontAsset>() { null };
    // ClearFallbackFont empties the default fonts' tables in place, and after a SetFallbackFont
    // those tables are these same lists. They are rebuilt here with one slot so the index-0 writes
    // below do not throw.
    if (this.primitiveFallback == null || this.primitiveFallback.Count == 0) this.primitiveFallback = new List<TMP_FontAsset>() { null };
    if (this.ezcarFallback == null || this.ezcarFallback.Count == 0) this.ezcarFallback = new List<TMP_FontAsset>() { null };

    // Once a list is installed as a table, writing slot 0 changes the live fallback at once, even
    // when the matching assignment below is skipped.
    this.garamondFallback[0] = languageDetails.fontAsset;
    this.primitiveFallback[0] = languageDetails.primitiveFontAsset;
    this.ezcarFallback[0] = languageDetails.ezcarFontAsset;

    if (languageDetails.fontAsset != null)
    {
      defaultLanguageDetails.fontAsset.fallbackFontAssetTable = this.garamondFallback;
    }

    if (languageDetails.ezcarFontAsset != null)
    {
      defaultLanguageDetails.ezcarFontAsset.fallbackFontAssetTable = this.ezcarFallback;
    }

    if (languageDetails.primitiveFontAsset != null)
    {
      defaultLanguageDetails.primitiveFontAsset.fallbackFontAssetTable = this.primitiveFallback;
    }
  }

  /// <summary>
  /// Clears the tables in place rather than replacing them; SetFallbackFont recreates the lists on
  /// its next call.
  /// </summary>
  public void ClearFallbackFont()
  {
    defaultLanguageDetails.ezcarFontAsset.fallbackFontAssetTable.Clear();
    defaultLanguageDetails.fontAsset.fallbackFontAssetTable.Clear();
    defaultLanguageDetails.primitiveFontAsset.fallbackFontAssetTable.Clear();
  }
}
