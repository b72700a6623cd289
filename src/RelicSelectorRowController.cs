/*
 * Fills a row of relic slots. The first call creates the slot items from the prefab and points
 * their drag cameras at the row's; later calls reuse them, so childs matters only once. Each call
 * configures one slot per relic, marking it selected when its id is in relicsSelected, and hides
 * the remaining slots; relics beyond the slot count are not shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicSelectorRowController : MonoBehaviour
{
	public GameObject relicSelectorListItemPrefab;
	
	List<RelicSelectionItemController> controllers;

	public void Configure(ForceSide forceSide, int childs, List<RelicInstance> listRelicInstance, List<RelicInstance> relicsSelected,
	                      System.Action<RelicInstance> _onClick, System.Func<RelicInstance, bool> _onSelect)
	{
		if (controllers == null)
		{
			controllers = new List<RelicSelectionItemController>();
			for (int i = 0; i < childs; ++i)
			{
				GameObject newChar = Instantiate(relicSelectorListItemPrefab) as GameObject;
				base.gameObject.transform.MakeChild(newChar.transform, base.gameObject.layer);
				newChar.transform.localScale = Vector3.one;

				RelicSelectionItemController controller = newChar.GetComponent<RelicSelectionItemController>();
				controllers.Add(controller);
			}

			// UIPanel - DragCamera
			UIDragCamera dragCamera = base.gameObject.GetComponent<UIDragCamera>();
			// GetComponentsInChildren also returns the row's own UIDragCamera, which is given its
			// own camera, and skips inactive children.
			foreach (UIDragCamera child in GetComponentsInChildren<UIDragCamera>())
			{
				child.draggableCamera = dragCamera.draggableCamera;
			}
		}

		int slotsCounter = 0;
		for (int i = 0; i < controllers.Count; i++)
		{
			// Slots past the end of the list are emptied and hidden.
			if (listRelicInstance.Count <= i)
			{
				controllers[i].Configure();
				controllers[i].gameObject.SetActive(false);
				continue;
			}

			bool relicIsSelected = false;
			foreach(RelicInstance relicSelected in relicsSelected)
			{
				if(relicSelected.id == listRelicInstance[i].id)
				{
					relicIsSelected = true;
					break;
				}
			}


			controllers[i].gameObject.SetActive(true);
			// slotsCounter equals i here, because skipped slots come only after the last relic, so
			// the configured slot is the one just activated.
			controllers[slotsCounter++].Configure(forceSide, listRelicInstance[i], relicIsSelected, _onClick, _onSelect );
		}		
	}
}
