/*
 * Wraps Unity Localization. The locale properties read the settings, and the RTL and Latin checks
 * compare locale codes. A "table/entry" term is translated through RetrieveTranslateID,
 * TranslateOrDefault and RetrieveStringValueFromTable. Loaded StringTables are cached in
 * localizationTable, either all at once by CacheLocalizationStringTables or one at a time on a
 * lookup miss. RTL text is shaped by RTLTMPro and then reversed.
 */
using UnityEngine;
using System.Collections.Generic;
using Gardaro;
using System;

using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace ProjectStar.Localization {
  public static class LocalizationTools {
    /// <summary>
    /// Matched by exact code against the selected locale, which is why "ar" and each regional
    /// Arabic code are listed separately; "he-IL" would not match "he".
    /// </summary>
    static string[] languagesRTL = new string[] {
      "ar-DZ",
      "ar",
      "ar-BH",
      "ar-EG",
      "ar-IQ",
      "ar-JO",
      "ar-KW",
      "ar-LB",
      "ar-LY",
      "ar-MA",
      "ar-OM",
      "ar-QA",
      "ar-SA",
      "ar-SY",
      "ar-TN",
      "ar-AE",
      "ar-YE",
      "fa",
      "he",
      "ur",
      "ji"
    };

    /// <summary>
    /// Compared with the two-letter ISO language name, so a locale such as fr-CA counts as Latin
    /// through "fr".
    /// </summary>
    static string[] latinLanguages = new string[] {
      "en", "fr", "de", "it", "pt", "es"
    };

    public static Locale locale {
      get {
        return LocalizationSettings.SelectedLocale;
      }
      set {
        LocalizationSettings.SelectedLocale = value;
      }
    }

    public static Locale defaultLanguage {
      get {
        return LocalizationSettings.ProjectLocale;
      }
      private set {
      }
    }

    public static IList<Locale> availableLangaugeLocales {
      get {
        return LocalizationSettings.AvailableLocales.Locales;
      }
      private set {
      }
    }

    /// <summary>
    /// Filled with the entry key and then the table collection name.
    /// </summary>
    static string noTranslateMsg = @"No translation found for '{0}' in {1}";
    /// <summary>
    /// Entries persist until CacheLocalizationStringTables clears the cache and refills it for the
    /// current locale.
    /// </summary>
    public static Dictionary<TableReference, StringTable> localizationTable = new Dictionary<TableReference, StringTable>();

    public static bool IsLatinLanguage(LocaleIdentifier localeIdentifier) {
      foreach (string latinLanguage in latinLanguages) {
        if (localeIdentifier.CultureInfo.TwoLetterISOLanguageName == latinLanguage) {
          return true;
        }
      }

      return false;
    }

    public static bool IsLocalizationInitializationComplete() {
      return LocalizationSettings.InitializationOperation.IsDone;
    }

    public static StringTable RetrieveStringTable(TableReference tableRef) {
      var wrapper = LocalizationSettings.StringDatabase.GetTable(tableRef);
      return wrapper;
    }

    public static AssetTable RetrieveAssetTable(TableReference tableRef) {
      return LocalizationSettings.AssetDatabase.GetTable(tableRef);
    }

    /// <summary>
    /// Splits on '/': "Menu/Start" gives table "Menu" and entry "Start". Segments after the second
    /// are ignored, and a term with no slash throws IndexOutOfRangeException.
    /// </summary>
    public static (TableReference table, TableEntryReference entry) RetrieveTranslateID(string translateID) {
      var split = translateID.Split('/');
      return (split[0], split[1]);
    }


    /// <summary>
    /// Blocks on WaitForCompletion until every table of the selected locale is loaded; Add would
    /// throw if two tables shared a collection name.
    /// </summary>
    public static void CacheLocalizationStringTables() {
      localizationTable.Clear();
      var asyncOp = LocalizationSettings.StringDatabase.GetAllTables(locale);
      foreach (var stringTable in asyncOp.WaitForCompletion()) {
        localizationTable.Add(stringTable.TableCollectionName, stringTable);
      }
    }

    /// <summary>
    /// On a cache miss the table is loaded and cached. Returns false with an empty string when the
    /// table or the entry is missing.
    /// </summary>
    static bool RetrieveStringValueFromTable(TableReference table, TableEntryReference entry, out string localizedString) {
      localizedString = string.Empty;
      if (!localizationTable.ContainsKey(table.TableCollectionName)) {
        var loadedTable = RetrieveStringTable(table.TableCollectionName);
        if (loadedTable == null) {
          return false;
        }

        localizationTable.Add(table.TableCollectionName, loadedTable);
      }
      var stringTable = localizationTable[table.TableCollectionName];
      StringTableEntry entryValue = stringTable.GetEntryFromReference(entry);
      if (entryValue == null) {
        return false;
      }

      localizedString = entryValue.GetLocalizedString();
      return true;
    }

    /// <summary>
    /// A missing key logs a warning and returns null; otherwise the asset load result is read
    /// directly.
    /// </summary>
    static TAsset RetrieveAssetValueFromTable<TAsset>(TableReference table, TableEntryReference entry) where TAsset : UnityEngine.Object {
      var assetTable = RetrieveAssetTable(table);
      if (!assetTable.ContainsKey(entry)) {
        Debug.LogWarning("Key is not found in " + table.TableCollectionName + ".");
        return default;
      }

      return assetTable.GetAssetAsync<TAsset>(entry).Result;
    }

    /// <summary>
    /// The text with its first letter in upper case, for names that the culture writes in lower
    /// case (e.g. "español" gives "Español").
    /// </summary>
    public static string ToUpperFirst(this string text) {
      return string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
    }

    /// <summary>
    /// A null or empty term returns content unchanged, with no table lookup.
    /// </summary>
    public static string TranslateOrDefault(this string term, string content = "") {
      //English is project language so if term is not representative, override with already existing content
      if(String.IsNullOrEmpty(term)) {
        return content;
      }
      var tableTuple = RetrieveTranslateID(term);
      (var table, var entry) = (tableTuple.Item1, tableTuple.Item2);

      return TranslateOrDefault(table, entry, content);
    }

    public static string TranslateOrDefault(this ScriptLocalizedTerms term, string content = "") {
      return TranslateOrDefault(LocalizedCategories.Script.ToString(), term.ToString(), content);
    }

    /// <summary>
    /// A missing table or entry yields the not-found message, and an empty translation yields
    /// content. Otherwise isReadFromLocalizationTable picks the table value; when it is off,
    /// content wins unless content is empty. For example, value "Hola", content "Hello" and the
    /// flag off give "Hello". The result is trimmed.
    /// </summary>
    static string TranslateOrDefault(TableReference table, TableEntryReference term, string content) {
      if (!RetrieveStringValueFromTable(table, term, out string value)) {
        return string.Format(noTranslateMsg, term.Key, table.TableCollectionName);
      }

      if (string.IsNullOrEmpty(value)) {
        return content;
      }

      return (AddressableSingletonScriptableObject<GameConfig>.Instance.isReadFromLocalizationTable ? value : string.IsNullOrEmpty(content) ? value : content).Trim();
    }

    public static bool IsCurrentLangaugeRTL() {
      return Array.IndexOf(languagesRTL, LocalizationSettings.SelectedLocale.Identifier.Code) >= 0;
    }

    /// <summary>
    /// RTLTMPro shapes the text, then the whole string is reversed for display.
    /// </summary>
    public static string ApplyRTLFix(string text) {
      var fixedText = RTLTMPro.RTLSupport.FixRTL(text, true);

      return ReverseText(fixedText);
    }

    /// <summary>
    /// Reverses by UTF-16 char, so "abc" gives "cba" and an empty string stays empty.
    /// </summary>
    public static string ReverseText(string text) {
      var strLen = text.Length;
      var charArray = new char[strLen];
      for (int i = 0, j = strLen - 1; i < strLen; i++, j--) {
        charArray[j] = text[i];
      }
      return new string(charArray);
    }

    /// <summary>
    /// A generated key: the prefix and index, or the next number up that no item holds yet, so a
    /// new line never takes the key another line kept.
    /// </summary>
    public static string FreeTerm<T>(List<T> items, Func<T, string> term, string prefix, int index) {
      // With items keyed "line0" and "line1", prefix "line" and index 0, the loop skips 0 and 1
      // and returns "line2".
      while (items.Exists(item => term(item) == prefix + index)) {
        index++;
      }
      return prefix + index;
    }

    public static void InitStaticFields() {
    }
  }
}
