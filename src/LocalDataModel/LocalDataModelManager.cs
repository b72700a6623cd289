using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LocalDataModel
{
	/// <summary>
	/// The data the game ships with itself, read from StreamingAssets before the server's data
	/// model exists: the texts shown while starting and when the connection fails.
	/// </summary>
	public class LocalDataModelManager : Singleton<LocalDataModelManager>
	{
		/// <summary>
		/// Under StreamingAssets: each key maps its language codes (en, es, fr, de, it) to a text.
		/// </summary>
		private const string LOCALIZATION_FILE = "LocalDataModel/localization.json";
		private const string DEFAULT_LANGUAGE = "en";

		/// <summary>
		/// Lowercased keys, as AppLocalization looks them up.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> localizations = new Dictionary<string, Dictionary<string, string>>();

		/// <summary>
		/// Reads the local localization file; a missing or unreadable file is logged and leaves the
		/// table empty.
		/// </summary>
		public IEnumerator LoadLocalData()
		{
			string path = Path.Combine(Application.streamingAssetsPath, LOCALIZATION_FILE);
			WWW www = new WWW(path.Contains("://") ? path : "file://" + path);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Log.Error("LocalDataModelManager: unable to read {0}: {1}", path, www.error);
				yield break;
			}

			Dictionary<string, Dictionary<string, string>> loaded;
			try
			{
				loaded = LitJson.JsonMapper.ToObject<Dictionary<string, Dictionary<string, string>>>(www.text);
			}
			catch (LitJson.JsonException e)
			{
				Log.Error("LocalDataModelManager: {0} is not valid: {1}", path, e.Message);
				yield break;
			}

			localizations = new Dictionary<string, Dictionary<string, string>>();
			foreach (KeyValuePair<string, Dictionary<string, string>> entry in loaded)
			{
				localizations[entry.Key.ToLower()] = entry.Value;
			}
		}

		/// <summary>
		/// The key's text in the device's language, else in English (the languages AppLocalization
		/// offers); null when the key is not in the local data.
		/// </summary>
		public string GetLocalizationKey(string key)
		{
			Dictionary<string, string> texts;
			if (string.IsNullOrEmpty(key) || !localizations.TryGetValue(key.ToLower(), out texts) || texts == null)
			{
				return null;
			}

			string text;
			if (texts.TryGetValue(LanguageCode(Application.systemLanguage), out text) && !string.IsNullOrEmpty(text))
			{
				return text;
			}
			texts.TryGetValue(DEFAULT_LANGUAGE, out text);
			return text;
		}

		private static string LanguageCode(SystemLanguage language)
		{
			switch (language)
			{
				case SystemLanguage.Spanish:
					return "es";
				case SystemLanguage.French:
					return "fr";
				case SystemLanguage.German:
					return "de";
				case SystemLanguage.Italian:
					return "it";
				default:
					return DEFAULT_LANGUAGE;
			}
		}
	}
}
