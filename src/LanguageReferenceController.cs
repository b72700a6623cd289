using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// This class have a reference to multiples GameObjects only used for help 
/// development, and one of them is set to true, regarding the language device that
/// the game is configured to run.
/// </summary>
public class LanguageReferenceController : MonoBehaviour
{

	/*=====================================*\ 
		PUBLIC APIs
	\*=====================================*/

	public GameObject englishContent;
	public GameObject spanishContent;
	public GameObject italianContent;
	public GameObject frenchContent;
	public GameObject germanContent;

	/*=====================================*\ 
		PROTECTED APIs
	\*=====================================*/

	void Start()
	{
		TurnOnGameObject();
	}

	/*=====================================*\ 
		PRIVATE APIs
	\*=====================================*/

	/// <summary>
	/// Checks the current language of the app localization and turn on the 
	/// content for development purpose, or by default the english content.
	/// </summary>
	private void TurnOnGameObject()
	{

		// Languages with no case of their own fall back to englishContent. A listed language whose
		// object is unassigned shows nothing, with no fallback.
		switch (AppLocalization.instance.currentLanguage)
		{
			case SystemLanguage.English:
				if (englishContent != null)
				{
					englishContent.SetActive(true);
				}
				break;

			case SystemLanguage.Spanish:
				if (spanishContent != null)
				{
					spanishContent.SetActive(true);
				}
				break;

			case SystemLanguage.Italian:
				if (italianContent != null)
				{
					italianContent.SetActive(true);
				}
				break;

			case SystemLanguage.French:
				if (frenchContent != null)
				{
					frenchContent.SetActive(true);
				}
				break;

			case SystemLanguage.German:
				if (germanContent != null)
				{
					germanContent.SetActive(true);
				}
				break;


			default:
				if (englishContent != null)
				{
					englishContent.SetActive(true);
				}
				break;
		}
	}


	/*=====================================*\ 
		PROTECTED APIs
	\*=====================================*/

	void Awake()
	{
		// Awake runs before Start, so every variant is hidden first and Start then turns at most
		// one back on. Unassigned entries are skipped.
		if (englishContent != null)
		{
			englishContent.SetActive(false);
		}

		if (spanishContent != null)
		{
			spanishContent.SetActive(false);
		}

		if (italianContent != null)
		{
			italianContent.SetActive(false);
		}

		if (frenchContent != null)
		{
			frenchContent.SetActive(false);
		}

		if (germanContent != null)
		{
			germanContent.SetActive(false);
		}
	}
}
