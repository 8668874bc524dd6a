/*
 * Stores a video's subtitle lines as a ScriptableObject and handles their localization.
 * GenerateLocalizedTerm overwrites every term with the category and the line's index, so "Intro"
 * and index 2 give "Intro/2". GetLocalizedData exports the pairs and UpdateLocalizedContents
 * replaces text found by term. RemoveGeneratedTerm blanks every term.
 */
using ProjectStar.Localization;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VideoSubtitlesData : ScriptableObject, ILocalizableData
{
	[System.Serializable]
	public class SubtitleInfo
	{
		public string translateTerm;

		[TextArea]
		public string content;
		public float displayDuration;
		public float preShowDelay;
	}

	public List<SubtitleInfo> contentTable = new List<SubtitleInfo>();

	#region ILocalizableData IMPLEMENTATION
	public void GenerateLocalizedTerm(string category)
	{
		for (int i = 0; i < contentTable.Count; ++i)
		{
			// Unlike UIInfoConfig, existing terms are replaced, so reordering lines changes which
			// term each line gets.
			contentTable[i].translateTerm = string.Format("{0}/{1}", category, i);
		}
	}

	public void GetLocalizedData(IList<LocalizedString> localizedStrings)
	{
		foreach (var info in contentTable)
		{
			localizedStrings.Add(new LocalizedString(info.translateTerm, info.content));
		}
	}

	public void RemoveGeneratedTerm()
	{
		foreach (var info in contentTable)
		{
			info.translateTerm = string.Empty;
		}
	}

	public void UpdateLocalizedContents(IDictionary<string, string> collection)
	{
		foreach (var info in contentTable)
		{
			if (collection.TryGetValue(info.translateTerm, out var translated))
			{
				info.content = translated;
			}
		}
	}
	#endregion // ILocalizableData IMPLEMENTATION
}
