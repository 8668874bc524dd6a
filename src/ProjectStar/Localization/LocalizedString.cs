/*
 * Serializable pair of a localization term and its text; the one-argument constructor leaves the
 * term empty.
 */
using System;
using UnityEngine;

namespace ProjectStar.Localization {
  [Serializable]
  public struct LocalizedString {
    public string term;
    public string text;

    public LocalizedString(string term, string text) {
      this.term = term;
      this.text = text;
    }

    public LocalizedString(string textToLocalize) {
      term = string.Empty;
      text = textToLocalize;
    }
  }
}
