/*
 * Stand-in for the I2 Localization plug-in: the current language and the translation of a term
 * from the language's term table that the game ships in Resources/I2Languages/<language>.json;
 * null for a term the table lacks. Setting another language raises OnLocalizeEvent.
 */
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		private static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

		private static string currentLanguage = "English";

		public static event System.Action OnLocalizeEvent;

		public static string CurrentLanguage
		{
			get => currentLanguage;
			set
			{
				if (currentLanguage == value)
					return;
				currentLanguage = value;
				OnLocalizeEvent?.Invoke();
			}
		}

		public static string GetTranslation(string Term)
		{
			if (!tables.TryGetValue(CurrentLanguage, out Dictionary<string, string> table))
			{
				TextAsset asset = Resources.Load<TextAsset>("I2Languages/" + CurrentLanguage);
				table = asset == null ? new Dictionary<string, string>() : JsonSerializer.Deserialize<Dictionary<string, string>>(asset.text);
				tables[CurrentLanguage] = table;
			}
			return Term != null && table.TryGetValue(Term, out string translation) ? translation : null;
		}
	}
}
