// Stand-in for Unity's Localization package: tables are read from assets/Localization/<locale code>/<table>.json (entry key to text or asset key); a table with no file gives each entry its own key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization
{
    [Serializable]
    public struct LocaleIdentifier : IEquatable<LocaleIdentifier>
    {
        [SerializeField] string m_Code;
        public LocaleIdentifier(string code) { m_Code = code; }
        public string Code => m_Code;
        public CultureInfo CultureInfo => string.IsNullOrEmpty(m_Code) ? null : CultureInfo.GetCultureInfo(m_Code);
        public bool Equals(LocaleIdentifier other) => m_Code == other.m_Code;
        public override bool Equals(object obj) => obj is LocaleIdentifier other && Equals(other);
        public override int GetHashCode() => m_Code?.GetHashCode() ?? 0;
        public override string ToString() => m_Code;
        public static implicit operator LocaleIdentifier(string code) => new LocaleIdentifier(code);
    }

    public class Locale : ScriptableObject
    {
        [SerializeField] LocaleIdentifier m_Identifier;
        public LocaleIdentifier Identifier { get => m_Identifier; set => m_Identifier = value; }

        public static Locale CreateLocale(string code)
        {
            var locale = CreateInstance<Locale>();
            locale.m_Identifier = new LocaleIdentifier(code);
            locale.name = locale.Identifier.CultureInfo?.EnglishName ?? code;
            return locale;
        }
    }

    [Serializable]
    public struct TableReference : IEquatable<TableReference>
    {
        [SerializeField] string m_TableCollectionName;
        public string TableCollectionName => m_TableCollectionName;
        public bool Equals(TableReference other) => m_TableCollectionName == other.m_TableCollectionName;
        public override bool Equals(object obj) => obj is TableReference other && Equals(other);
        public override int GetHashCode() => m_TableCollectionName?.GetHashCode() ?? 0;
        public override string ToString() => m_TableCollectionName;
        public static implicit operator TableReference(string name) => new TableReference { m_TableCollectionName = name };
    }

    [Serializable]
    public struct TableEntryReference
    {
        [SerializeField] string m_Key;
        public string Key => m_Key;
        public override string ToString() => m_Key;
        public static implicit operator TableEntryReference(string key) => new TableEntryReference { m_Key = key };
    }
}

namespace UnityEngine.Localization.Tables
{
    public abstract class LocalizationTable : ScriptableObject
    {
        /// <summary>The entries read from the table's file, or null when the table has none (each entry is then its own key).</summary>
        internal Dictionary<string, string> values;
        public string TableCollectionName { get; internal set; }

        internal bool TryGetValue(TableEntryReference entry, out string value)
        {
            if (values == null) { value = entry.Key; return entry.Key != null; }
            return values.TryGetValue(entry.Key ?? "", out value);
        }

        internal static T Read<T>(string collection, LocaleIdentifier locale, string file) where T : LocalizationTable
        {
            var table = CreateInstance<T>();
            table.name = collection + "_" + locale.Code;
            table.TableCollectionName = collection;
            if (file != null && File.Exists(file)) table.values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
            return table;
        }
    }

    public class StringTableEntry
    {
        public string Key { get; internal set; }
        public string Value { get; set; }
        public string GetLocalizedString() => Value;
    }

    public class StringTable : LocalizationTable
    {
        public StringTableEntry GetEntryFromReference(TableEntryReference entry)
            => TryGetValue(entry, out var value) ? new StringTableEntry { Key = entry.Key, Value = value } : null;
    }

    public class AssetTable : LocalizationTable
    {
        public bool ContainsKey(TableEntryReference entry) => TryGetValue(entry, out _);

        /// <summary>The asset the entry names, loaded through Addressables; done at once, as a preloaded table is.</summary>
        public AsyncOperationHandle<TObject> GetAssetAsync<TObject>(TableEntryReference entry) where TObject : Object
            => new AsyncOperationHandle<TObject>(new Operation(() => TryGetValue(entry, out var key) ? AddressableAssets.Addressables.LoadAsset(key, typeof(TObject)) : null, true));
    }
}

namespace UnityEngine.Localization.Settings
{
    public class LocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();
        public Locale GetLocale(LocaleIdentifier id) => Locales.Find(l => l.Identifier.Equals(id));
    }

    public class LocalizedDatabase<TTable> where TTable : LocalizationTable
    {
        readonly Dictionary<(string, string), TTable> tables = new Dictionary<(string, string), TTable>();

        public TTable GetTable(TableReference tableReference, Locale locale = null)
        {
            locale = locale ?? LocalizationSettings.SelectedLocale;
            var key = (tableReference.TableCollectionName, locale.Identifier.Code);
            if (!tables.TryGetValue(key, out var table))
                tables[key] = table = LocalizationTable.Read<TTable>(key.Item1, locale.Identifier,
                    Path.Combine(LocalizationSettings.Folder, key.Item2, key.Item1 + ".json"));
            return table;
        }

        /// <summary>Every table that has a file for the locale.</summary>
        public AsyncOperationHandle<IList<TTable>> GetAllTables(Locale locale = null)
        {
            locale = locale ?? LocalizationSettings.SelectedLocale;
            var all = new List<TTable>();
            var dir = Path.Combine(LocalizationSettings.Folder, locale.Identifier.Code);
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir, "*.json")) all.Add(GetTable(Path.GetFileNameWithoutExtension(file), locale));
            return AsyncOperationHandle<IList<TTable>>.Done(all);
        }

        /// <summary>
        /// A file-backed table without the entry gives null here, where Unity by default returns a
        /// "No translation found" message.
        /// </summary>
        public string GetLocalizedString(TableReference tableReference, TableEntryReference tableEntryReference, Locale locale = null)
            => (GetTable(tableReference, locale) as StringTable)?.GetEntryFromReference(tableEntryReference)?.GetLocalizedString();
    }

    public class LocalizedStringDatabase : LocalizedDatabase<StringTable> { }
    public class LocalizedAssetDatabase : LocalizedDatabase<AssetTable> { }

    /// <summary>The locales are the folders under assets/Localization in name order (English when there are none); the project locale is
    /// English, and a new launch starts with it selected.</summary>
    public static class LocalizationSettings
    {
        const string projectCode = "en";
        static LocalesProvider locales;
        static Locale selected;

        static LocalizationSettings() { StandIn.Engine.Resetting += () => { selected = null; SelectedLocaleChanged = null; }; }

        internal static string Folder => Path.Combine(AddressableAssets.Addressables.AssetsFolder ?? "", "Localization");

        public static event Action<Locale> SelectedLocaleChanged;
        public static LocalizedStringDatabase StringDatabase { get; } = new LocalizedStringDatabase();
        public static LocalizedAssetDatabase AssetDatabase { get; } = new LocalizedAssetDatabase();
        /// <summary>
        /// This is always already done here; in Unity the operation may still be loading locales
        /// and tables.
        /// </summary>
        public static AsyncOperationHandle<LocalizationSettingsInitialized> InitializationOperation => AsyncOperationHandle<LocalizationSettingsInitialized>.Done(new LocalizationSettingsInitialized());

        public static LocalesProvider AvailableLocales
        {
            get
            {
                if (locales != null) return locales;
                locales = new LocalesProvider();
                if (Directory.Exists(Folder))
                    foreach (var dir in Directory.GetDirectories(Folder).OrderBy(d => d, StringComparer.Ordinal)) locales.Locales.Add(Locale.CreateLocale(Path.GetFileName(dir)));
                if (locales.GetLocale(projectCode) == null) locales.Locales.Insert(0, Locale.CreateLocale(projectCode));
                return locales;
            }
        }

        public static Locale ProjectLocale => AvailableLocales.GetLocale(projectCode);

        public static Locale SelectedLocale
        {
            get => selected ?? (selected = ProjectLocale);
            set
            {
                if (value == null || value == SelectedLocale) return;
                selected = value;
                SelectedLocaleChanged?.Invoke(value);
            }
        }
    }

    public sealed class LocalizationSettingsInitialized { }
}

namespace UnityEngine.Localization.Components
{
    /// <summary>Looks its string up when the table or entry is set and passes it on through OnUpdateString.</summary>
    public class LocalizeStringEvent : MonoBehaviour
    {
        [Serializable] public class StringUnityEvent : UnityEvent<string> { }

        TableReference table;
        TableEntryReference entry;
        public StringUnityEvent OnUpdateString = new StringUnityEvent();

        public void SetTable(string tableReference) { table = tableReference; RefreshString(); }
        public void SetEntry(string entryName) { entry = entryName; RefreshString(); }

        /// <summary>
        /// This runs only when the table or entry is set; Unity's component also refreshes when the
        /// selected locale changes, which this stub never does.
        /// </summary>
        public void RefreshString()
        {
            if (table.TableCollectionName == null || entry.Key == null) return;
            OnUpdateString.Invoke(LocalizationSettings.StringDatabase.GetLocalizedString(table, entry));
        }
    }
}
