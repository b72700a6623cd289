/*
 * Sets up a popup that shows a relic: after base setup it reads the current popup data, configures
 * the relic display from it, then shows the container.
 */
using UnityEngine;

public class MiniGameEndingRelicPopUpController : BaseAchievementPopUpController
{

	public RelicPrefabSwitch relicProxy;
	
	protected override void Start()
	{
		base.Start();
		
		Model currentData = PopupManager.CurrentPopupDM as Model;
		
		// The "as" cast gives null for other data types, which skips relic setup, but the
		// container still shows.
		if(currentData != null)
		{
			relicProxy.Configure(currentData.relic);
		}
	
		ShowContainer();
	}
	
	/// <summary>
	/// Hides the inherited Model, so the popup data must be this nested type for the relic to
	/// appear.
	/// </summary>
	public new class Model : PopupDataModel
	{
		public RelicDM relic;
	}
}
