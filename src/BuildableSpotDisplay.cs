using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// The radial menu over a selected build spot. An empty spot offers a build button for each tower
/// it can hold; a tower offers its upgrades, its sale and, for a spawner, the placing of its units
/// (an arena tower offers only its activation); debris offers its bombing. A button that needs
/// confirmation shows the confirm button and its description first; the chosen action (yesAction)
/// runs when confirmed.
/// </summary>
public class BuildableSpotDisplay : MonoBehaviour
{
	public BuildableSpot buidableSpot;

	public Transform descriptionPositionLeft;
	public Transform descriptionPositionRight;

	/// <summary>
	/// Distance from the spot at which the buttons sit around it.
	/// </summary>
	public float buttonsRadius = 60f;

	public BuildableSpotButton selectedButton { get; set; }
	public Action yesAction { get; set; }

	private readonly List<BuildableSpotButton> buttons = new List<BuildableSpotButton>();
	private BuildableSpotButtonConfirm confirmButton;
	private BuildableSpotDescription description;

	void Start()
	{
		if (descriptionPositionLeft == null)
		{
			descriptionPositionLeft = CreateAnchor("DescriptionLeft", Vector3.left * buttonsRadius * 2);
		}
		if (descriptionPositionRight == null)
		{
			descriptionPositionRight = CreateAnchor("DescriptionRight", Vector3.right * buttonsRadius * 2);
		}

		CreateButtons();
	}

	/// <summary>
	/// With confirmation, the confirm button (priced and enabled as the button says) and the
	/// button's description are shown and the action waits; without it, the pending action runs now.
	/// </summary>
	public void MakeAction(BuildableSpotButton button = null, bool needConfirmation = false, Action<BuildableSpotDescription> configureDescription = null)
	{
		if (needConfirmation && button != null)
		{
			ShowConfirmation(button, configureDescription);
			return;
		}

		HideConfirmation();

		Action action = yesAction;
		yesAction = null;
		if (action != null)
		{
			action();
		}
	}

	private void CreateButtons()
	{
		BuildableSpotDisplayFactory factory = DisposableSingleton<BuildableSpotDisplayFactory>.instance;
		IBuilding occupant = buidableSpot != null ? buidableSpot.occupant : null;

		if (occupant == null)
		{
			if (buidableSpot != null)
			{
				foreach (TowerDM towerDM in buidableSpot.TowerDMs)
				{
					AddButton(factory.buttonTowerBuildPrefab).Configure(towerDM);
				}
			}
		}
		else if (occupant is TowerEntity)
		{
			TowerEntity tower = occupant as TowerEntity;
			if (tower.arenaTimedTowerComponent != null)
			{
				AddButton(factory.buttonTowerActivationPrefab).Configure();
			}
			else
			{
				if (tower.canUpgrade)
				{
					foreach (TowerDM upgradeDM in tower.upgrades)
					{
						AddButton(factory.buttonTowerUpgradePrefab).Configure(upgradeDM);
					}
				}
				if (tower.canSell)
				{
					AddButton(factory.buildableSpotButtonSellPrefab).Configure(tower.towerDM);
				}
				if (tower is SpawnerTowerEntity)
				{
					AddButton(factory.buttonUnitPlacementPrefab).Configure(tower.towerDM);
				}
			}
		}
		else if (occupant is DebrisEntity)
		{
			AddButton(factory.buttonDebrisBombPrefab).Configure();
		}

		PlaceButtons();
	}

	private T AddButton<T>(T prefab) where T : BuildableSpotButton
	{
		T button = prefab != null
			? Instantiate(prefab) as T
			: new GameObject(typeof(T).Name).AddComponent<T>();
		button.transform.parent = transform;
		button.transform.localScale = Vector3.one;
		button.transform.localPosition = Vector3.zero;
		button.display = this;
		buttons.Add(button);
		return button;
	}

	/// <summary>
	/// The buttons are spread evenly on a circle around the spot, the first one on top.
	/// </summary>
	private void PlaceButtons()
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			float angle = Mathf.PI / 2 - 2 * Mathf.PI * i / buttons.Count;
			buttons[i].transform.localPosition = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * buttonsRadius;
		}
	}

	private void ShowConfirmation(BuildableSpotButton button, Action<BuildableSpotDescription> configureDescription)
	{
		BuildableSpotDisplayFactory factory = DisposableSingleton<BuildableSpotDisplayFactory>.instance;
		IBuilding occupant = buidableSpot != null ? buidableSpot.occupant : null;

		if (confirmButton == null)
		{
			confirmButton = factory.buttonConfirmPrefab != null
				? Instantiate(factory.buttonConfirmPrefab) as BuildableSpotButtonConfirm
				: new GameObject("Confirm").AddComponent<BuildableSpotButtonConfirm>();
			confirmButton.transform.parent = transform;
			confirmButton.transform.localScale = Vector3.one;
		}
		confirmButton.transform.localPosition = button.transform.localPosition;
		confirmButton.gameObject.SetActive(true);
		confirmButton.Configure(button.price, button.CanConfirm, occupant);

		if (configureDescription != null)
		{
			if (description == null)
			{
				description = factory.descriptionPrefab != null
					? Instantiate(factory.descriptionPrefab) as BuildableSpotDescription
					: new GameObject("Description").AddComponent<BuildableSpotDescription>();
			}
			// On the side away from the screen's nearer edge; the description moves itself when
			// that changes.
			description.isLeft = button.transform.localPosition.x < 0;
			description.transform.localScale = Vector3.one;
			description.gameObject.SetActive(true);
			configureDescription(description);
		}
	}

	private void HideConfirmation()
	{
		if (confirmButton != null)
		{
			confirmButton.gameObject.SetActive(false);
		}
		if (description != null)
		{
			description.gameObject.SetActive(false);
		}
	}

	private Transform CreateAnchor(string anchorName, Vector3 localPosition)
	{
		Transform anchor = new GameObject(anchorName).transform;
		anchor.parent = transform;
		anchor.localPosition = localPosition;
		anchor.localScale = Vector3.one;
		return anchor;
	}
}
