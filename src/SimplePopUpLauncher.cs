/*
 * Shows one OK popup whose title and message come from looking up the serialized key pair through
 * AppLocalization; ShowSimplePopUp takes no arguments, so it can be hooked to a button UnityEvent.
 */
using System;

using UnityEngine;
using BridaFen.Common.Singleton;

public class SimplePopUpLauncher : MonoBehaviour
{
	[Serializable]
	public struct PopUpLocalizationKeys {
		public string titleKey;
		public string msgKey;
		public bool addDismissButton;
	}
	
	[SerializeField] public PopUpLocalizationKeys getItemsHelpKeys;
	
	#region Button UnityEvents
	
	public void ShowSimplePopUp()
	{
		// Keys are looked up on every call rather than cached, and addDismissButton is passed
		// unchanged to PopupDataModel.Ok.
		PopupManager.ShowPopup(PopupDataModel.Ok(Singleton<AppLocalization>.instance.Get(getItemsHelpKeys.titleKey),
		                                        Singleton<AppLocalization>.instance.Get(getItemsHelpKeys.msgKey),
		                                         getItemsHelpKeys.addDismissButton, 
		                                         SceneRegistry.GenericPopUpScene)
		                    );	
	}
	
	#endregion
}
