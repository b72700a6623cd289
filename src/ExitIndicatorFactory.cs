using UnityEngine;

/// <summary>
/// Exit indicator factory.
/// </summary>
public class ExitIndicatorFactory : DisposableSingleton< ExitIndicatorFactory >
{
	/// <summary>
	/// The rebel exit indicator prefab.
	/// </summary>
	public ExitIndicatorController RebelExitIndicatorPrefab;
		
	/// <summary>
	/// The empire exit indicator prefab.
	/// </summary>
	public ExitIndicatorController EmpireExitIndicatorPrefab;
		
	/// <summary>
	/// Creates the exit indicator.
	/// </summary>
	/// <param name="position2D">Position.</param>
	/// <param name="direction2D">Direction.</param>
	/// <param name="_parent">Parent.</param>
	public void CreateExitIndicator(Vector2 position2D, Vector2 direction2D, Transform _parent)
	{	
		ExitIndicatorController selectionIndicatorGO;
		
		// important: call instance, not instanceExists
		if (MissionController.instance != null && MissionController.instance.missionDM.forceSide == ForceSide.DARK_SIDE)
		{
			selectionIndicatorGO = Instantiate(EmpireExitIndicatorPrefab) as ExitIndicatorController;
		}
		else
		{
			selectionIndicatorGO = Instantiate(RebelExitIndicatorPrefab) as ExitIndicatorController;
		}

		selectionIndicatorGO.transform.parent = _parent;
		selectionIndicatorGO.transform.position = VectorUtils.GetEntityPosition3D(position2D) ;

		// The scale is set back to one after parenting, so the prefab shows at its own size
		// whatever the parent's scale is.
		selectionIndicatorGO.transform.localScale = UnityEngine.Vector3.one;
		selectionIndicatorGO.FaceTowards(direction2D);
	}
}
