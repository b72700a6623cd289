/*
 * Shows one enemy's details in a popup once the app is online: name, description, localized
 * faction, first appearance and a character preview whose animation changes on click. Without a
 * model the first enemy in the data model is shown. In the editor the popup also brings the app
 * online itself, so it can be opened alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCollectionPopUpController : PopupController
{
	public class Model : PopupDataModel
	{
		public EnemyDM enemyDM;
	}
	
	public UILabel enemyNameLabel;
	
	public UILabel enemyDescriptionLabel;

	public UILabel enemyFactionLabel;

	public UILabel adviceLabel;
	
	public CharacterPreviewer characterPreviewer;

	Model collectionModel;

	protected override void Start()
	{
		BridaFen.Common.Singleton.Singleton<InitializationManager>.instance.ExecuteOnState(
			InitializationManager.State.OnlineReady, Initialize
			);

		// Only in the editor without a model; GoOnline runs once boot is ready, which later lets
		// Initialize run.
		if( model == null && Application.isEditor == true )
		{
			BridaFen.Common.Singleton.Singleton<InitializationManager>.instance.ExecuteOnState(
				InitializationManager.State.BootReady, BridaFen.Common.Singleton.Singleton<InitializationManager>.instance.GoOnline
				);
		}
	}

	private void Initialize()
	{
		StopAllCoroutines();

		collectionModel = model as Model;
		// Also true when the model is of another type, since the as cast yields null.
		if( collectionModel == null )
		{
			List<EnemyDM> allEnemiesDM = new List<EnemyDM>(ClientDataModel.current.enemiesDM.Values);
			// Needs at least one enemy in the table.
			collectionModel = new Model(){enemyDM = allEnemiesDM[0]};
		}

		gameObject.SetForceSide(collectionModel.enemyDM.forceSide);
		enemyNameLabel.text = collectionModel.enemyDM.name;
		enemyDescriptionLabel.text = collectionModel.enemyDM.description;
		enemyFactionLabel.text = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get( collectionModel.enemyDM.forceSide.ToString() );
		adviceLabel.text = collectionModel.enemyDM.firstAppearance;

		// ChangeAsset.
		StartCoroutine(characterPreviewer.ChangeAsset(collectionModel.enemyDM));
	}

	public void OnEnemyClicked()
	{
		characterPreviewer.ChangeAnimation();
	}
}
