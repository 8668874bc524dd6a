/*
 * Player spell config whose levels are SpellLevelConfig assets. It also carries a secondary
 * details line that has its own localization. The four localization methods work in order on that
 * line alone. GenerateLocalizedTerm assigns a term key. UpdateLocalizedContents then replaces the
 * text from a translation dictionary, and GetLocalizedData exports the key with its current text.
 * RemoveGeneratedTerm clears the key, which stops the other two from acting.
 */
using ProjectStar.Localization;
using System.Collections.Generic;
using UnityEngine;

public class SpellConfig : SpellConfigBase, ILocalizableData
{
    [SerializeField] List<SpellLevelConfig> spellLevels;
    public BasicLine secondarySpellDetails;

    public override List<SpellLevelConfigBase> GetSpellLevels() {
        return spellLevels.ConvertAll(x => x as SpellLevelConfigBase);
    }

    /// <summary>
    /// An existing term is kept, and empty content gets no term. Otherwise the key is
    /// category/name: category "Spells" with an object named "Fireball" gives "Spells/Fireball".
    /// </summary>
    public void GenerateLocalizedTerm(string category) {
        // Secondary data
        if (!string.IsNullOrEmpty(secondarySpellDetails.translateID))
            return;

        if (string.IsNullOrEmpty(secondarySpellDetails.content))
            return;

        secondarySpellDetails.translateID = category + "/" + name;
    }

    public void UpdateLocalizedContents(IDictionary<string, string> collection) {
        // Secondary data
        if (string.IsNullOrEmpty(secondarySpellDetails.translateID))
            return;

        // A term missing from the collection leaves the current content unchanged.
        if (collection.TryGetValue(secondarySpellDetails.translateID, out string value)) {
            secondarySpellDetails.content = value;
        }
    }

    public void GetLocalizedData(IList<LocalizedString> localizedStrings) {
        // Secondary data
        if (string.IsNullOrEmpty(secondarySpellDetails.translateID))
            return;

        localizedStrings.Add(new LocalizedString(secondarySpellDetails.translateID, secondarySpellDetails.content));
    }

    /// <summary>
    /// With the term cleared, update and export both return early until a term is generated again.
    /// </summary>
    public void RemoveGeneratedTerm() {
        secondarySpellDetails.translateID = string.Empty;
    }
}
