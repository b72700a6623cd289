/*
 * Lists every task-accelerator currency for one in-progress task, sorted by sortIndex, next to a
 * countdown to the task's end. Choosing an owned accelerator sends it to the server at once.
 * Choosing an unowned one first opens a purchase confirmation, if the player can afford it. After
 * the server replies, an overlay animation plays with input blocked, then UpdateUI reloads the
 * timer and list, or closes the popup if the task is no longer in progress. The countdown closes
 * the popup when it ends unless an accelerator was used. In the tutorial step, a scripted
 * accelerator replaces the server call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using BridaFen.Common;

public class TaskAcceleratorPopupController : PopupController {

	public class Model : PopupDataModel {
		public TaskDM taskDM;
	}

	public ScrollableList table;
	public TaskTimerController timer;
	public Animator timeReducedAnimator;
	public CurrencyProxy timeReducedProxy;
	public UILabel timeReducedLabel;
	public Camera timeReducedCamera;
		
	private Model popupModel;
	private List<string> acceleratorList;
	/// <summary>
	/// Set when an accelerator is used, so that a pending zero-timer handler does not dismiss the
	/// popup.
	/// </summary>
	private bool cancelTimer;
	/// <summary>
	/// Once an accelerator has been used, dismissing goes through OnRightButton instead of the base
	/// dismiss.
	/// </summary>
	private bool callbackOnClose;
	private bool startedFromEditor;
	
	public TutorialUIController tutorialController;

	private bool IsInTutorial {
		get { return !TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.TaskAcceleratorUse; }
	}
	
	protected override void Awake()
	{
		base.Awake();
		cancelTimer = false;
		callbackOnClose = false;
		// Paired with the decrement in OnDestroy.
		PopupManager.popupIdCounter += 2;
		
		// The list camera draws one step above the popup and the overlay camera two steps above,
		// so the overlay covers the list.
		table.camera.depth = camera.depth + 1f;
		
		timeReducedCamera.depth = camera.depth + 2f;
		timeReducedCamera.gameObject.SetActive(false);
	}

	protected override void Start()
	{
		// Only a scene opened directly in the editor without a model goes online by itself and
		// builds a sample model in Initialize.
		startedFromEditor = (model == null) && Application.isEditor;
		
		if (startedFromEditor) {
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
	}
	
	private void OnDestroy()
	{
		PopupManager.popupIdCounter -= 2;
	}
	
	private void Initialize()
	{
		popupModel = model as Model;
		if (startedFromEditor) {
			popupModel = new Model() {
				taskDM = ClientDataModel.current.tasksDM["T0001"],
				addDismissButton = true
			};
		}
		
		if (IsInTutorial) {
			TaskTutorialHardcodeManager.CreateAccelerator();
		}
		
		acceleratorList = ClientDataModel.current.currenciesDM.Values.Where(c => c.currencyType == CurrencyType.TASK_ACCELERATOR).Select(c => c.id).ToList();
		// Sorts by ascending sortIndex. An id without accelerator data sorts as 0.
		acceleratorList.Sort(SortAccelerators);
		
		table.SetConfigureInstanceDelegate(ConfigureInstance);
		
		gameObject.SetForceSide(popupModel.taskDM.forceSide);
		UpdateUI();
	}
	
	private int SortAccelerators(string a, string b)
	{
		AcceleratorDM accA = ClientDataModel.current.acceleratorsDM.TryGetValue(a);
		AcceleratorDM accB = ClientDataModel.current.acceleratorsDM.TryGetValue(b);
		
		int sA = (accA == null) ? 0 : accA.sortIndex;
		int sB = (accB == null) ? 0 : accB.sortIndex;
		
		return sA - sB;
	}
	
	private void UpdateUI()
	{
		// Removing the handler first stops repeated UpdateUI calls, such as the one after each
		// use, from subscribing it twice.
		timer.onReachedZero -= TimerHandler;
		
		if (!startedFromEditor) {
			if (popupModel.taskDM.progress.status != TaskProgress.TaskStatus.IN_PROGRESS)
			{
				Log.Debug("TaskAcceleratorPopupController.UpdateUI: Task is not in progress. Closing popup");
				OnDismissButton();
				return;
			}
			
			long endTimeStamp = popupModel.taskDM.progress.taskInstance.endTs;
			// endTs is in milliseconds and durationSeconds is in seconds. For example, endTs
			// 1,000,000 with a 600-second task gives a start time of 400,000.
			timer.SetStartTime(endTimeStamp - popupModel.taskDM.durationSeconds * 1000);
			timer.SetEndTime(endTimeStamp);
			
			// During the tutorial, the countdown never closes the popup.
			if (!IsInTutorial) {
				cancelTimer = false;
				timer.onReachedZero += TimerHandler;
			}
		}
		
		table.ReloadData(acceleratorList.Count);
		
		if (IsInTutorial) {
			// The tutorial scrolls to its scripted accelerator and falls back to the top if that
			// accelerator is missing.
			int i = acceleratorList.FindIndex(a => a == "TUTORIAL_ACCELERATOR");
			if (i < 0)
			{
				Log.Error("Couldn't find tutorial accelerator");
				table.GotoTop();
			}
			else
			{
				table.GotoListItem(i, false);
			}
		} else {
			table.GotoTop();
		}
	}
	
	private void ConfigureInstance(Transform t, int pos)
	{
		TaskAcceleratorListItemController tailc = t.GetComponent<TaskAcceleratorListItemController>();
		tailc.Configure(acceleratorList[pos], popupModel.taskDM.forceSide, UseAccelerator);
		
		if (IsInTutorial && acceleratorList[pos] == "TUTORIAL_ACCELERATOR")
		{
			// The tutorial overlay allows only this row's button and moves its container over the
			// row.
			tutorialController.availableButtons.Add(tailc.GetComponent<UIButton>());
			tutorialController.container.transform.position = tailc.transform.position;
		}
	}
	
	private void UseAccelerator(string currencyId)
	{
		// Clicks made while the popup slider is in transition are ignored.
		if(mainPopUpSlider.onTransition) return;

		if (!startedFromEditor) {
			if (popupModel.taskDM.progress.status != TaskProgress.TaskStatus.IN_PROGRESS)
			{
				Log.Warning("TaskAcceleratorPopupController.UseAccelerator: Task is not in progress!!!");
				cancelTimer = true;
				OnDismissButton();
				return;
			}
		}

		AcceleratorDM acc = ClientDataModel.current.acceleratorsDM.TryGetValue(currencyId);
		if (acc == null) {
			Log.Error("Couldn't find accelerator related to currency id {0}", currencyId);
			return;
		}

		int qty = UserProfileManager.instance.userProfile.currencies.TryGetValue(currencyId);
	
		
		// With none owned, the player's balance of the purchase currency must cover the price;
		// otherwise the shortfall popup opens.
		if (qty == 0)
		{
			int heads = UserProfileManager.instance.userProfile.currencies.TryGetValue(acc.currencyId);
			if (heads < acc.price)
			{
				IAPManager.instance.ShowNotEnoughCurrency(acc.currencyId);
			}
			else
			{
				string title = AppLocalization.instance.Get("PurchaseConfirmation_Title");
				PopupManager.ShowPopup(PopupDataModel.PurchaseConfirmation(title, acc.description, currencyId, 0, delegate() {
					// Set before the status check so that the countdown cannot also close the
					// popup.
					cancelTimer = true;
				
					if (popupModel.taskDM.progress.status != TaskProgress.TaskStatus.IN_PROGRESS)
					{
						Log.Warning("TaskAcceleratorPopupController.UseAccelerator: Task is not in progress!!!");
						OnDismissButton();
						return;
					}

					UseAccelerator(acc, true);

				}, SceneRegistry.TaskAcceleratorPurchaseConfirmationPopupScene));
			}
		}
		else
		{
			cancelTimer = true;
			UseAccelerator(acc, false);
		}
	}
	
	private void UseAccelerator(AcceleratorDM acceleratorDM, bool purchase) {
		timeReducedLabel.text = acceleratorDM.shortDescription;
		
		if (IsInTutorial) {
			TaskTutorialHardcodeManager.UseAccelerator();
			TutorialState.Advance();
			callbackOnClose = true;
			
			StartCoroutine(timeReducedProxy.ChangeAssetCoroutine("Currencies/tutorialTaskAccelerator.prefab", -1, -1, true));
			StartCoroutine(UseAcceleratorAnimation(OnDismissButton));
		} else {
			StartCoroutine(timeReducedProxy.ChangeAssetCoroutine(acceleratorDM.id));
			
			TaskDM taskDM = popupModel.taskDM;
			// Seconds left before the request, clamped to 0: 90,500 ms left gives 90. The reply
			// handler recomputes the value for reporting.
			int timeBefore = Mathf.Max(0, (int)((taskDM.progress.taskInstance.endTs - TimeUtility.ServerTs) / 1000));
			SessionManager.instance.AccelerateTask(
				taskDM.id,
				acceleratorDM.id,
				delegate(DefaultResponse resp) {
					int timeAfter = Mathf.Max(0, (int)((taskDM.progress.taskInstance.endTs - TimeUtility.ServerTs) / 1000));
					Reporting.TaskAccelerate(taskDM, acceleratorDM, purchase, timeBefore, timeAfter);
					// For purchases paid in asc at a positive price, the price is subtracted from
					// the local hard currency amount.
					if (purchase && acceleratorDM.currencyId == KnownCurrency.asc.ToString() && acceleratorDM.price > 0) {
						UserProfileManager.instance.userProfile.hardCurrentyAmount -= acceleratorDM.price;
					}
					callbackOnClose = true;
					StartCoroutine(UseAcceleratorAnimation(UpdateUI));
				}
				);
		}
	}
	
	private IEnumerator UseAcceleratorAnimation(System.Action cb) {
		UICamera.StartBlockingInput();
		UICamera.ContinueBlockingInput();

		// The overlay waits until its asset is ready before it shows.
		yield return StartCoroutine(timeReducedProxy.WaitForAssetReady());
		
		// Turning the animator off and on restarts it. The one-frame yield lets it enter its state
		// before the state's length is read.
		timeReducedAnimator.gameObject.SetActive(false);
		timeReducedCamera.gameObject.SetActive(true);
		timeReducedAnimator.gameObject.SetActive(true);
		yield return null;
		
		yield return new WaitForSeconds(timeReducedAnimator.GetCurrentAnimatorStateInfo(0).length);
		timeReducedCamera.gameObject.SetActive(false);

		UICamera.StopBlockingInput();
		
		cb();
	}
	
	private void TimerHandler()
	{
		StartCoroutine(TimerHandlerCoroutine());
	}
	
	private IEnumerator TimerHandlerCoroutine()
	{
		while (model != PopupManager.CurrentPopupDM) {
			yield return null ;
		}
			
		if (cancelTimer) {
			yield break ;
		}
			
		OnDismissButton();
	}

	public override void OnDismissButton() {
		// Until the tutorial is done, the popup closes only once the step has reached TaskCollect;
		// leaving the animation step advances the step first.
		if(!TutorialState.IsDone) {
			if(TutorialState.currentStep == TutorialState.Step.TaskAcceleratorUseAnimation) {
				TutorialState.Advance();
			}

			if(TutorialState.currentStep != TutorialState.Step.TaskCollect) return;
		}
	
		if(callbackOnClose) {
			OnRightButton();
		} else {
			base.OnDismissButton();
		}	
	}
}
