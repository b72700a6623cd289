/*
 * Lays out one row of the selector grid: it creates a fixed number of item cells once, then on
 * each Configure fills them in order with the given champions and blanks the rest. While the
 * tutorial is at a champion-select step, it exposes the cell holding the tutorial champion so the
 * popup can point at it. It also gives each child UIDragCamera this row's draggable camera, so
 * dragging over a cell scrolls the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChampionListRowController : MonoBehaviour {

    public GameObject championListItemPrefab;
    public CenterChilds centerChild;

    private List<ChampionListItemController> controllers;

    public ChampionListItemController tutorialController
    {
        get;
        private set;
    }

    public void Configure (int childs, float separatorSize, ChampionSelectorPopupController.SelectorType selectorType, List<ChampionInstance> listChampionsInstance, List<ChampionInstance> selectedChampions, Func<ChampionInstance, bool> _onClick, Action<ChampionInstance> _onInfo) {
        // Cells are created only on the first call; later calls reuse them, so childs has no
        // effect after that.
        if (controllers == null) {
            controllers = new List<ChampionListItemController>();
            for (int i = 0; i < childs; i++) {
                GameObject o = GameObject.Instantiate(championListItemPrefab) as GameObject;
                gameObject.transform.MakeChild(o.transform, gameObject.layer);
                o.transform.localScale = Vector3.one;
                ChampionListItemController c = o.GetComponent<ChampionListItemController>();
                controllers.Add(c);
            }
        }
        int j = 0;
        // Cleared on every call so a reused row does not keep pointing at a cell from its earlier
        // data.
        tutorialController = null;
        foreach (ChampionInstance instance in listChampionsInstance) {
            if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.PreBattle_ChampionSelect && instance.id == TutorialHardcodeManager.tutorialChampionInstanceId)
            {
                tutorialController = controllers[j];
            }
            else if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.TaskChampionSelect && instance.id == TaskTutorialHardcodeManager.tutorialChampionInstanceId)
            {
                tutorialController = controllers[j];
            }

            bool selected = selectedChampions.Contains(instance);
            // Fills cells in list order; the popup passes at most three champions, matching the
            // cell count it asks for.
            controllers[j++].Configure(instance, selectorType, selected, _onClick, _onInfo);
        }

        // Cells left over, for example two on a last row holding one champion, are reset to blank
        // slots.
        for (;j < controllers.Count; j++) {
            controllers[j].Configure();
        }

        UIDragCamera dragCamera = gameObject.GetComponent<UIDragCamera>();
        foreach (UIDragCamera child in GetComponentsInChildren<UIDragCamera>()) {
            child.draggableCamera = dragCamera.draggableCamera;
        }
    }
}
