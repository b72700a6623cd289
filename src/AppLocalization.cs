/*
 * Looks up display text by key in the current language. Awake sets the language from the system
 * setting and subscribes to DataModelUpdated. That handler merges the many localization tables of
 * ClientDataModel into one dictionary with lowercase keys, then broadcasts OnLocalize to the UI.
 * Get lowercases the key, reads the current-language text, falls back to English and, for keys not
 * in the table, to LocalDataModelManager. It also turns each literal backslash-n pair into a
 * newline.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using System.Collections.Generic;
using LocalDataModel;

public class AppLocalization: Singleton<AppLocalization>
{
	/// <summary>
	/// Stays null until the first DataModelUpdated; every key in it is lowercase.
	/// </summary>
	protected Dictionary<string, LocalizationDM> allLocalizationsDM;
	
	private const SystemLanguage DefaultLanguage = SystemLanguage.English;
	public SystemLanguage currentLanguage = DefaultLanguage;
	
	void Awake()
	{
		SetLanguage();
		InitializationManager.instance.DataModelUpdated += DataModelUpdated;
	}
	
	void OnDestroy()
	{
		InitializationManager.instance.DataModelUpdated -= DataModelUpdated;
	}
	
	private void DataModelUpdated()
	{
		// Rebuilt from scratch on each update. The fill order matters because, when two tables
		// share a key, the first table filled keeps it.
		allLocalizationsDM = new Dictionary<string, LocalizationDM>();
		FillWithDictionary(ClientDataModel.current.localizationsDM);
		FillWithDictionary(ClientDataModel.current.heroLocalizationsDM);
		FillWithDictionary(ClientDataModel.current.explorationLocalizationDM);
		FillWithDictionary(ClientDataModel.current.towerLocalizationDM);
		FillWithDictionary(ClientDataModel.current.enemyLocalizationDM);
		FillWithDictionary(ClientDataModel.current.tutorialLocalizationsDM);
		FillWithDictionary(ClientDataModel.current.postTutorialLocalizationsDM);
		FillWithDictionary(ClientDataModel.current.retentionLocalizationsDM);
		FillWithDictionary(ClientDataModel.current.storeLocalizationDM);
		FillWithDictionary(ClientDataModel.current.heroActiveSkillsLocalizationDM);
        FillWithDictionary(ClientDataModel.current.heroPassiveSkillsLocalizationDM);
		FillWithDictionary(ClientDataModel.current.relicLocalizationsDM);
		FillWithDictionary(ClientDataModel.current.dynamicTutorialLocalizationsDM);
		FillWithDictionary(ClientDataModel.current.achievementLocalizationsDM);
		FillWithDictionary(ClientDataModel.current.howToPlayLocalizationsDM);
		FillWithDictionary(ClientDataModel.current.eventUILocalizationsDM);
		FillWithDictionary(ClientDataModel.current.arenaLocalizationsDM);
		FillWithDictionary( ClientDataModel.current.perkLocalizationsDM );
		FillWithDictionary( ClientDataModel.current.perkItemsLocalizationsDM );
		FillWithDictionary( ClientDataModel.current.tipLocalizationsDM );
		FillWithDictionary(ClientDataModel.current.taskLocalizationsDM);

		// Tells any UI already on screen to refresh its text against the new table.
		UIRoot.Broadcast("OnLocalize");
	}
	
	private void FillWithDictionary(Dictionary<string, LocalizationDM> dict)
	{
		if(dict == null) return;
		
		foreach(var kvp in dict)
		{
			// Keys are compared after lowercasing, so "Foo" and "foo" collide; the first one is
			// kept and the later one is only logged.
			if(allLocalizationsDM.ContainsKey(kvp.Key.ToLower()))
			{
				Log.Error("Localization: Repeated key: " + kvp.Key.ToLower());
			} else {
				allLocalizationsDM.Add(kvp.Key.ToLower(), kvp.Value);
			}
		}
	}
	
	private void SetLanguage()
	{
		SystemLanguage systemLanguage = Application.systemLanguage;
		// Any system language outside these five falls back to English.
		if (systemLanguage == SystemLanguage.English || systemLanguage == SystemLanguage.Spanish || systemLanguage == SystemLanguage.French || systemLanguage == SystemLanguage.German || systemLanguage == SystemLanguage.Italian) {
		    currentLanguage = systemLanguage;
		} else {
		    currentLanguage = DefaultLanguage;
		}
		
		UIRoot.Broadcast("OnLocalize");
	}
	
	public string Get(string key)
	{
		if (string.IsNullOrEmpty(key)) {
			return key;
		}
		
		key = key.ToLower();
		
		// Before the client data model exists, only the local data model is consulted.
		if (ClientDataModel.current == null) {
			return GetKeyFromLocalDataModel(key).Replace("\\n", System.Environment.NewLine);
		}
		
		// When the client data model exists but the table has not been built yet, the lowercased
		// key comes back as is, without the local fallback.
		if (allLocalizationsDM == null) {
			return key;
		}
		
		LocalizationDM locDM;
		string localizedString = null;
		if( allLocalizationsDM.TryGetValue(key, out locDM) )
		{
			switch(currentLanguage)
			{
				case SystemLanguage.English:
 					localizedString = locDM.en;
					break;
				case SystemLanguage.Spanish:
					localizedString = locDM.es;
					break;
				case SystemLanguage.French:
					localizedString = locDM.fr;
					break;
				case SystemLanguage.Italian:
					localizedString = locDM.it;
					break;
				case SystemLanguage.German:
					localizedString = locDM.de;
					break;
			}
			// An empty translation falls back to English. If English is empty too, that empty or
			// null value is returned.
			if (string.IsNullOrEmpty(localizedString)) {
				localizedString = locDM.en;
			}
			
			if (!string.IsNullOrEmpty(localizedString)) {
				// "\\n" is the two characters backslash and n, as stored in the data, and each
				// such pair becomes the platform newline.
				localizedString = localizedString.Replace("\\n", System.Environment.NewLine);
			}
			
			return localizedString;
		}
		else
		{
			return GetKeyFromLocalDataModel(key).Replace("\\n", System.Environment.NewLine);
		}
	}

	// Last chance to search for the localized string.
	string GetKeyFromLocalDataModel(string key)
	{
		// When the local data model has no entry, it logs an error or a warning, chosen by the
		// debug flag, and returns the lowercased key itself.
		string localizedKey = LocalDataModelManager.instance.GetLocalizationKey(key);

		if (string.IsNullOrEmpty(localizedKey)) {
			if ( DebugController.SHOW_ERROR_WHEN_FINDING_NOT_LOCALIZED_STRING ) {
				Log.Error( "AppLocalization key not found: {0}", key );
			} else {
				Log.Warning( "AppLocalization key not found: {0}", key );
			}
		} else {
			key = localizedKey;
		}

		return key;
	}
	
	/// <summary>
	/// Get signals a miss by returning the lowercased key. Example: Get("Btn_Ok", "OK") with no
	/// entry gives "btn_ok", which equals key.ToLower(), so "OK" is returned. A translation that
	/// equals the lowercased key also yields defaultText.
	/// </summary>
	public string Get(string key, string defaultText)
	{
		if (string.IsNullOrEmpty(key)) {
			return defaultText;
		}
		
		string local = Get(key);
		return key.ToLower() == local ? defaultText : local;
	}
	
	public string localizedHardCurrency
	{
		get { return Get("HardCurency_Name_Android"); }
	}
	
	public string LocalizeFaction(Faction f)
	{
		switch(f)
		{
			case Faction.REBELS:
				return Get("UI_Faction_Rebels");
			case Faction.EMPIRE:
				return Get("UI_Faction_Empire");
			case Faction.REPUBLIC:
				return Get("UI_Faction_Republic");
			case Faction.SEPARATISTS:
				return Get("UI_Faction_Separatists");
		}
		// Any faction not listed gives an empty string.
		return string.Empty;
	}
}
