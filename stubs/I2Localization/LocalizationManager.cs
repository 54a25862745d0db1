// Stand-in for I2 Localization (namespace I2.Loc): no translations ship, so a term comes back as
// itself. The current language is kept (one of the languages below, English at first) and gives
// the language code the game picks fonts by.
using System;
using System.Collections.Generic;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		static readonly string[] names = { "English", "Chinese (Traditional)", "Chinese (Simplified)", "Japanese" };
		static readonly string[] codes = { "en-US", "zh-HK", "zh-CN", "ja" };
		static string current = names[0];

		/// <summary>The language in use; setting one that is not known keeps the current one.</summary>
		public static string CurrentLanguage
		{
			get { return current; }
			set { if (HasLanguage(value)) current = value; }
		}
		public static string CurrentLanguageCode { get { return codes[Array.IndexOf(names, current)]; } }

		public static string GetTranslation(string Term, bool FixForRTL = true) { return Term; }
		public static List<string> GetAllLanguages() { return new List<string>(names); }
		public static bool HasLanguage(string language) { return Array.IndexOf(names, language) >= 0; }
	}

	/// <summary>A term that reads as its translation.</summary>
	[Serializable]
	public struct LocalizedString
	{
		public string mTerm;
		public LocalizedString(string term) { mTerm = term; }
		public static implicit operator string(LocalizedString s) { return LocalizationManager.GetTranslation(s.mTerm); }
		public static implicit operator LocalizedString(string term) { return new LocalizedString(term); }
		public override string ToString() { return LocalizationManager.GetTranslation(mTerm); }
	}
}
