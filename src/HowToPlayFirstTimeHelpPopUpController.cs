/*
 * Paged how-to-play popup. It starts once the client is online, and in the editor with no model it
 * also brings the client online itself. It sorts the pages by their order, loads them into a
 * centred scrolling list and tracks the current page. Next and previous move the list, and the
 * page label and the continue and next buttons are updated.
 */
using BridaFen.Common.Singleton;
using System;
using System.Collections.Generic;
using UnityEngine;

public class HowToPlayFirstTimeHelpPopUpController : PopupController {

	public CenteredScrollableList list;
	public UILabel pageCountLabel;
	public GameObject continueButton;
	public GameObject nextButton;

	List<HowToPlayFirstTimeHelpPageDM> pages;
	int pageCount;
	int currentPage;

	protected override void Awake() {
		base.Awake();
		// The list's camera draws one step above the popup camera.
		this.list.camera.depth = this.camera.depth + 1f; // to show the buttons
	}

	protected override void Start() {
		base.Start();
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, this.Initialize);
		if (model == null && UnityEngine.Application.isEditor) { //for edit in the editor 
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
	}

	void Initialize() {
		var pagesDic = SWTDEventManager.instance.howToPlayFirstTimePages;
		// With no pages the popup stays unset, and paging then compares against a pageCount of 0.
		if (pagesDic == null || pagesDic.Count == 0)
			return;
		pages = new List<HowToPlayFirstTimeHelpPageDM>(pagesDic.Values);
		// Pages are sorted by their order field, because the dictionary gives no order.
		pages.Sort((a, b) => {
			return a.order - b.order;
		});

		this.list.ReloadData(pages.Count);
		this.list.SetConfigureInstanceDelegate(ConfigurePageInstance);
		this.list.GotoListItem(0, false);
		this.pageCount = pages.Count;
		this.currentPage = 0;

		UpdateUI();
	}

	void ConfigurePageInstance(UnityEngine.Transform pos, int itemIndex) {
		var item = pos.GetComponent<HowToPlayFirstTimeHelpStepItemController>();
		if (item == null)
			return;
		item.SetData(pages[itemIndex]);
	}

	public void GoToPreviousPage() {
		if (this.currentPage > 0) {
			this.currentPage--;
			this.list.GotoListItem(this.currentPage, true);
			UpdateUI();
		}
	}

	public void GoToNextPage() {
		if (this.currentPage < this.pageCount - 1) {
			this.currentPage++;
			this.list.GotoListItem(this.currentPage, true);
			UpdateUI();
		} else {
			// On the last page, next acts as the popup's right button.
			OnRightButton();
		}
	}

	/// <summary>
	/// Back moves one page back and does nothing on the first page.
	/// </summary>
	public override void OnBackButton() {
		this.GoToPreviousPage();
	}

	void UpdateUI() {
		if (this.pageCountLabel != null) {
			this.pageCountLabel.SetLocalizationParameters(this.currentPage + 1, this.pageCount);
		}
		// The continue button replaces next only on the last page; leaving it swaps them back, and
		// only when continue is active.
		if (this.currentPage + 1 == this.pageCount && this.continueButton != null) {
			this.continueButton.SetActive(true);
			this.nextButton.SetActive(false);
		} else if (this.continueButton != null && this.continueButton.activeSelf) {
			this.continueButton.SetActive(false);
			this.nextButton.SetActive(true);
		}
	}
}
