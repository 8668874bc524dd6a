/*
 * Extensions that set TextMeshProUGUI text. The public overloads translate a string or
 * ScriptLocalizedTerms term, using the given text as fallback. The private overload then sets the
 * right-to-left flag for the current locale and, when RTL applies, shapes and reverses the text.
 */
using Entitas;
using TMPro;
using UnityEngine;

namespace ProjectStar.Localization {
  public static class TMPLocalizationExtensions {
    static void SetLocalizedText(this TextMeshProUGUI textMesh, string text) { 
      var isRightToLeftText = LocalizationTools.IsCurrentLangaugeRTL();
      textMesh.isRightToLeftText = isRightToLeftText;
      textMesh.text = isRightToLeftText ? LocalizationTools.ApplyRTLFix(text) : text;
    }

    public static void SetLocalizedText(this TextMeshProUGUI textMesh, string term, string text) {
      string localizedValue = LocalizationTools.TranslateOrDefault(term, text);
      SetLocalizedText(textMesh, localizedValue);
    }

    public static void SetLocalizedText(this TextMeshProUGUI textMesh, ScriptLocalizedTerms term, string text) {
      string localizedValue = LocalizationTools.TranslateOrDefault(term,text);
      SetLocalizedText(textMesh, localizedValue);
    }
  }
}
