using UnityEngine;
using System;
using BridaFen.Common;
using BridaFen.Common.Singleton;

public class FacebookLCDController : Singleton<FacebookLCDController>
{
	private const string loadOkTitleLocKey = "facebookLcdController_loadOkTitle";
	private const string loadOkMsgLocKey = "facebookLcdController_loadOkMsg";
	private const string accountAlreadyInUseTitleLocKey = "facebookLcdController_accountAlreadyInUseTitle";
	private const string accountAlreadyInUseMsgLocKey = "facebookLcdController_accountAlreadyInUseMsg";
	private const string linkAccountOkTitleLocKey = "facebookLcdController_linkAccountOkTitle";
	private const string linkAccountOkMsgLocKey = "facebookLcdController_linkAccountOkMsg";
	private const string linkAccountWarningTitleLocKey = "facebookLcdControler_linkAccountWarningTitle";
	private const string linkAccountWarningMsgLocKey = "facebookLcdController_linkAccountWarningMsg";
	private const string syncAccountOkTitleLocKey = "facebookLcdController_syncAccountOkTitle";
	private const string syncAccountOkMsgLocKey = "facebookLcdController_syncAccountOkMsg";
	private const string syncAccountAlreadyLinkedTitleLocKey = "facebookLcdController_syncAccountAlreadyLinkedTitle";
	private const string syncAccountAlreadyLinkedMsgLocKey = "facebookLcdController_syncAccountAlreadyLinkedMsg";
	private const string syncAccountErrorTitleLocKey = "facebookLcdController_syncAccountErrorTitle";
	private const string syncAccountErrorMsgLocKey = "facebookLcdController_syncAccountErrorMsg";
	
	public RewardSetDM showLinkRewards;			// Used to hold reward data in case link rewards should be shown after the popup is shown already
	
	// Obtiene cuenta LCD
	// En caso de que la base de datos tenga una cuenta vinculada con el accessToken,
	// el servidor responderá:
	//    - El estado LINKED en caso de que la cuenta de la base de datos no tenga GF vinculada al juego actual.
	//      En este caso, la cuenta se linkea y se realiza la misma acción que si la base de datos no tuviera una cuenta vinculada.
	//    - El estado ALREADY_LINKED en caso de que la cuenta de la base de datos ya esté vinculada al juego actual.
	//      Normalmente pasará cuando se actualice la aplicación.
	//
	// En caso de que la base de datos no tenga una cuenta vinculada con el accessToken,
	// el servidor responderá uno de los siguientes estados, dependiendo del estado de las variables GF
	// enviadas en la request:
	//    - El estado NOT_LINKED en caso de que la cuenta de GF no esté vinculada. De esta manera seguiréis ejecutando
	//      el código que ya os funciona hoy en día (vincular la cuenta a través del LCD).
	//    - El estado ASK_LINK en caso de que la cuenta de GF tenga progreso vinculado con otra cuenta de BridaFen
	//      y vuestro juego reciba ?offerLinkAction=true. En este caso, si la respuesta es ASK_LINK hay que desvincular la cuenta manualmente y "mostrar un mensaje explicando que si no queréis perder el progreso
	//      ya incorporado hasta ahora, la mejor opción es vincularos con la cuenta que tenéis guardada de BridaFen."
	//    - El estado ASK_LOAD en caso de que la cuenta de GF tenga progreso vinculado con otra cuenta de BridaFen y vuestro juego reciba
	//      offerLinkAction=false u offerLinkAction=false. En este caso, le pedimos a la respuesta que nos avise "mostrando un mensaje explicando
	//      que si no queréis perder el progreso ya incorporado hasta ahora, la mejor opción es vincularos con la cuenta que tenéis guardada de BridaFen.".
	//
	public void GetLCDUserAccount(string accessToken, Action<Error, UserGetAccountResponseObject> cb)
	{
		// Errors from the session request never reach the status switch; the player sees the
		// generic error popup and cb gets (error, null) only after dismissing it.
		SessionManager.instance.GetLCDUserAccount(accessToken, (Error error, UserGetAccountResponse response) => {
			if (error != null) {
				ShowLCDFacebookGetAccountErrorPopUp(error, cb);
			} else {
				// The first pass always allows the link offer; only the ASK_LOAD "no" branch feeds
				// the response back in, and it keeps the same flag.
				HandleGetLCDUserAccountStatus(accessToken, response.payload, true, cb);
			}
		});
	}
	
	// Handle GetLCDUserAccountStatus. 
	// This will recursivally call itself depending on the status of the response
	// (that's why it needs the accessToken, offerLinKAction params)
	public void HandleGetLCDUserAccountStatus(string accessToken, UserGetAccountResponseObject response, bool offerLinKAction, Action<Error, UserGetAccountResponseObject> cb) {
		// Every branch ends by invoking cb, so a null callback would leave the flow with no way to
		// report back; it is rejected before any popup is shown.
		if (cb == null) {
			Log.Error(this, "You must call HandleGetLCDUserAccountStatus with a valid callback action.");
			return;
		}
		
		GetAccountResponseStatus status = response.status;
		Log.Debug("GetLCDUserAccount => status {0}", status.ToString());
		
		switch(status)
		{
			case GetAccountResponseStatus.ALREADY_LINKED:
				ShowLCDFacebookAccountAlreadyLinkedPopUp(response, cb);
				break;
			
			case GetAccountResponseStatus.LINKED:
				ShowLCDFacebookGetAccountSuccessPopUp(response, cb);
				break;
			
			case GetAccountResponseStatus.ASK_LOAD:
				ShowLCDFacebookGetAccountAskLoadPopUp(response, accessToken, offerLinKAction, cb);
				break;
				
			// With offerLinKAction false an ASK_LINK is shown as ASK_LOAD instead, whose "no" then
			// logs out rather than offering the link again.
			case GetAccountResponseStatus.ASK_LINK:				
				if (offerLinKAction) {
					ShowLCDFacebookGetAccountAskLinkPopUp(response, accessToken, cb);
				} else {
					ShowLCDFacebookGetAccountAskLoadPopUp(response, accessToken, offerLinKAction, cb);
				}
				break;
			
			// Unknown statuses skip any popup and report straight to cb with the raw response, not
			// null.
			default:
				Error error = new Error();
				error.message = string.Format("Response status for LCD facebook get, unsupported: {0}", status);
				Log.Error(error.message);
				cb(error, response);
				break;
		}
	}
	
	// Muestra popup LCD de GetAccount con status ASK_LOAD. El usuario tiene 2 opciones:
	//    - Continuar como si estuviera entrando desde otro dispositivo, cargando datos de cuenta recuperada
	//    - Salir para entrar de nuevo como nuevo usuario
	// Si se elige la primera opción, se cargará la nueva partida (LoadLCDUserAccount).
	private void ShowLCDFacebookGetAccountAskLoadPopUp(UserGetAccountResponseObject response, string accessToken, bool offerLinkAction, Action<Error, UserGetAccountResponseObject> cb)
	{
		// YES option (Load Data)
		Action yesAction = () =>
		{
			SessionManager.instance.LoadLCDUserAccount(accessToken, (Error error, UserLoadAccountResponse loadResponse) => {
				if (error != null) {
					ShowLCDFacebookGetAccountErrorPopUp(error, cb);
				} else {
					Log.Debug("About to load new game data from user {0}", loadResponse.payload);
					// The order matters: the token is marked invalid and the SDK resumed before
					// the OK popup, so any call made from the popup already expects a fresh login.
					LCDController.instance.lcdTokenValid = false;				// Set session to invalid, expecting login in next calls
					LCD.LCDSDK.Resume();
					
					// Show popup OK
					PopupManager.ShowPopup(PopupDataModel.Ok(AppLocalization.instance.Get(loadOkTitleLocKey), 
					                                         string.Format(AppLocalization.instance.Get(loadOkMsgLocKey), response.previousAccountName),
						() => {
							// Next action
							UserProfileManager.instance.userJustLoadedLinkedAccount = true;
							// cb runs before the scene push, so the caller sees success while the
							// current scene is still loaded.
							cb(null, response);
							SceneTransitionManager.PushToScene(SceneRegistry.SplashScene);		// Go back to splash for initialization
						}, SceneRegistry.GenericPopUpScene));
				}
			});
		};
		
		// NO option
		Action noAction = null;
		if (offerLinkAction)
		{
			// Ask user to link accounts (optional)
			noAction = () =>
			{
				// Changing the status here and passing offerLinkAction true sends the flow into
				// the ASK_LINK popup rather than looping back to ASK_LOAD.
				response.status = GetAccountResponseStatus.ASK_LINK;
				HandleGetLCDUserAccountStatus(accessToken, response, offerLinkAction, cb);
			};
		}
		else
		{
			// If no link action, it should exit
			noAction = () =>
			{
				// The callback still gets a null error and the unchanged response, so callers
				// cannot tell this exit from success by the error alone.
				SessionManager.instance.LogoutFromFacebook();	// Disconnect to ask for access token again
				cb(null, response);
			};
		}
		
		PopupManager.ShowPopup(PopupDataModel.NoYes(AppLocalization.instance.Get(accountAlreadyInUseTitleLocKey), 
		                                            string.Format(AppLocalization.instance.Get(accountAlreadyInUseMsgLocKey), response.previousAccountName),
		                                            yesAction, noAction, SceneRegistry.GenericPopUpScene));
	}
	
	// Muestra popup LCD de GetAccount con status ASK_LINK. El usuario tiene 2 opciones:
	//    - Continuar como nuevo usuario, actualizando la cuenta de GF que guardamos en LCD con los datos de este usuario pasado
	//    - Salir para entrar de nuevo como antiguo usuario
	// Si se elige la primera opción, se actualizará la cuenta de GF con los datos de este usuario pasado (PutLCDUserAccount).
	private void ShowLCDFacebookGetAccountAskLinkPopUp(UserGetAccountResponseObject response, string accessToken, Action<Error, UserGetAccountResponseObject> cb)
	{
		// YES option (Overwrite GF user account in LCD with this user data)
		Action yesAction = () =>
		{
			SessionManager.instance.PutLCDUserAccount(accessToken, (Error error, DefaultResponse putResponse) => {
				if (error != null)
				{
					ShowLCDFacebookGetAccountErrorPopUp(error, cb);
				}
				else
				{
					Log.Debug("PutLCDUserAccount cb >>> linking account... {0}", putResponse);

					// Ok popup action
					Action okAction = () =>
					{
						// Reached only after the PUT succeeded; the response still carries its
						// ASK_LINK status, not LINKED.
						if (cb != null) {
							cb(null, response);
						}
					};
					
					PopupManager.ShowPopup(PopupDataModel.Ok(AppLocalization.instance.Get(linkAccountOkTitleLocKey), 
					                                         string.Format(AppLocalization.instance.Get(linkAccountOkMsgLocKey), response.previousAccountName),
					                                         okAction, SceneRegistry.GenericPopUpScene));
				}
			} );
		};
		
		// NO option
		Action noAction = () =>
		{
			SessionManager.instance.LogoutFromFacebook();	// Disconnect to ask for access token again
			cb(null, response);
		};
		
		PopupManager.ShowPopup(PopupDataModel.NoYes(AppLocalization.instance.Get(linkAccountWarningTitleLocKey), 
		                                            string.Format(AppLocalization.instance.Get(linkAccountWarningMsgLocKey), response.previousAccountName),
		                                            yesAction, noAction, SceneRegistry.GenericPopUpScene));
	}

	
	// Muestra popup LCD de GetAccount con status ALREADY_LINKED.
	// El usuario tiene solo 1 opción que es ok.
	private void ShowLCDFacebookAccountAlreadyLinkedPopUp(UserGetAccountResponseObject response, Action<Error, UserGetAccountResponseObject> cb)
	{
		// Ok popup action
		Action okAction = () =>
		{
			if (cb != null) {
				cb(null, response);
			}
		};
		
		PopupManager.ShowPopup(PopupDataModel.Ok(AppLocalization.instance.Get(syncAccountAlreadyLinkedTitleLocKey), 
		                                         AppLocalization.instance.Get(syncAccountAlreadyLinkedMsgLocKey),
		                                         okAction, SceneRegistry.GenericPopUpScene));
	}
	
	// Muestra popup LCD de GetAccount con status LINKED.
	// El usuario tiene solo 1 opción que es ok.
	private void ShowLCDFacebookGetAccountSuccessPopUp(UserGetAccountResponseObject response, Action<Error, UserGetAccountResponseObject> cb)
	{
		// Ok popup action
		Action okAction2 = () =>
		{
			if (cb != null) {
				cb(null, response);
			}
		};
		
		// Two-step OK: the first popup's action may show a reward popup, and cb runs only when
		// that one closes, via okAction2.
		Action okAction = () => 
		{
			// Check for facebook link reward. Show LCD popup after session manager, because the effect of showing
			// this popup over there will be to show the all popups at once.
			RewardSetDM linkFacebookRewards = ClientDataModel.current.specialRewardsDM.TryGetValue("fbConnectReward");
			if (linkFacebookRewards != null)
			{
				// Before OnlineReady the reward is parked in showLinkRewards for later display and
				// cb runs at once; after it, cb waits for the gacha popup to close.
				if (InitializationManager.instance.CurrentState != InitializationManager.State.OnlineReady) {
					showLinkRewards = linkFacebookRewards;			// Store the configdm so it shows it after initialized
					okAction2();
				} else {
					// Show the reward	
					PopupManager.ShowPopup(PopupDataModel.GachaResultsPopup(linkFacebookRewards.rewardItems, null, true, false, okAction2));
				}
			}
			else
			{
				okAction2();			// No fb connect reward
			}
		};
		
		PopupManager.ShowPopup(PopupDataModel.Ok(AppLocalization.instance.Get(syncAccountOkTitleLocKey), 
		                                         AppLocalization.instance.Get(syncAccountOkMsgLocKey),
		                                         okAction, SceneRegistry.GenericPopUpScene));
	}
	
	// Muestra popup de error (generico) de LCD GetAccount.
	private void ShowLCDFacebookGetAccountErrorPopUp(Error e, Action<Error, UserGetAccountResponseObject> cb)
	{
		// Ok popup action
		Action okAction = () =>
		{
			// Unlike the other popups cb is not null-checked here, so this path relies on the
			// check done in HandleGetLCDUserAccountStatus.
			cb(e, null);
		};
		
		PopupManager.ShowPopup(PopupDataModel.Ok(AppLocalization.instance.Get(syncAccountErrorTitleLocKey), 
		                                         string.Format(AppLocalization.instance.Get(syncAccountErrorMsgLocKey), e.message),
		                                         okAction, SceneRegistry.GenericPopUpScene));
	}
}
