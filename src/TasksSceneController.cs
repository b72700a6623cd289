/*
 * Drives the tasks screen, where the tasks the data model marks as displayable are split across
 * three tabs (others, in progress, completed), each backed by a list manager that filters and
 * sorts. Start builds the task dictionary after the client is online and then sets tutorialReady,
 * which gates the scene transition and the tab buttons. UpdateUI recounts the tabs, refreshes the
 * new-item tags, and schedules itself again for the moment the earliest in-progress task ends.
 * Opening a task may first run a chain of dynamic tutorials, then shows the detail popup, whose
 * claim and completion callbacks refresh the UI and add newly unlocked tasks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BridaFen.Common.Singleton;

public class TasksSceneController : SceneController
{
	private enum TaskFilter {
		OTHERS,
		IN_PROGRESS,
		COMPLETED
	}

	public ScrollableList table;
	public UIToggle startingToggle;
	public UILabel othersButtonLabel;
	public UILabel inProgressButtonLabel;
	public UILabel completedButtonLabel;
	public GameObject emptyContainer;
	public GameObject othersNewTag;
	public GameObject completedNewTag;

	// const ids
  	private const string boxDynamicTutorialId = "DT_TaskBox";
  	private const string specialDynamicTutorialId = "DT_SpecialTask";
  	private string[] dynamicTutorialIds = { "DT_TaskGacha", "DT_TaskLuck"};

	// task dictionary and managers
	private Dictionary<String, TaskListInstance> taskDict;
	/// <summary>
	/// The current tab's filtered and sorted tasks, read by ConfigureInstance.
	/// </summary>
	private List<TaskListInstance> taskList;
	private Dictionary<TaskFilter, TaskListManager> managerDict;
	private TaskFilter currentFilter;

	/// <summary>
	/// Items per table row, taken from the row prefab, or 1 when the prefab has no row controller.
	/// </summary>
	private int expectedItems;

	public TutorialUIController tutorialController;
	bool IsInTutorial
    {
        get
        {
            return (!TutorialState.IsDone) && (TutorialState.currentStep == TutorialState.Step.TaskTutorialStart);
        }
    }
    /// <summary>
    /// Starts false only while the task tutorial step is active, and is set true at the end of
    /// Start.
    /// </summary>
    bool tutorialReady = false;

    IEnumerator Start(){
        tutorialReady = !IsInTutorial;
		taskDict = new Dictionary<string, TaskListInstance>();
		currentFilter = TaskFilter.OTHERS;

		TaskRowListItemController instanceComponent = table.listItemPrefab.GetComponent<TaskRowListItemController>();
		expectedItems = (instanceComponent == null) ? 1 : instanceComponent.amount;
		managerDict = new Dictionary<TaskFilter, TaskListManager>();
		managerDict.Add(TaskFilter.OTHERS, new TaskOthersListManager());
		managerDict.Add(TaskFilter.IN_PROGRESS, new TaskInProgressListManager());
		managerDict.Add(TaskFilter.COMPLETED, new TaskCompletedListManager());

		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		foreach (TaskDM taskDM in ClientDataModel.current.tasksDM.Values)
		{
			if (taskDM.canDisplay) 
			{
				TaskListInstance t = new TaskListInstance();
				t.taskDM = taskDM;

				// A task starts flagged as new when its stored status is ready, finished or not
				// collected; a missing entry counts as locked.
				TaskProgress.TaskStatus storedStatus = (BridaFen.Common.Singleton.Singleton<UserProfileUtils>.instance.taskNotifications).TryGetValueDefault<string, TaskProgress.TaskStatus>(taskDM.id, TaskProgress.TaskStatus.LOCKED);
				switch (storedStatus)
				{
					case TaskProgress.TaskStatus.READY:
					case TaskProgress.TaskStatus.FINISHED:
					case TaskProgress.TaskStatus.NOT_COLLECTED:
						t.notification = true;
						break;

					default:
						t.notification = false;
						break;
				}

				taskDict.Add(taskDM.id, t);
			}
		}
        // While the tutorial is running, a scripted tutorial task is added under the id that
        // ConfigureInstance and ChangeFilter look for.
        if (!tutorialReady){
            taskDict.Add("DT_Task", new TaskListInstance
			{
				taskDM = TaskTutorialHardcodeManager.tutorialTask
			});
        }

		table.SetConfigureInstanceDelegate(this.ConfigureInstance);

		// The first UpdateUI waits for the end of the frame.
		yield return new WaitForEndOfFrame();
		UpdateUI(true);

		startingToggle.value = true;

		tutorialReady = true;
	}

	/// <summary>
	/// Holds the scene transition until Start has finished building the lists.
	/// </summary>
	public override IEnumerator OnBeginTransitionIn()
    {
        while(!tutorialReady) {
            yield return null;
        }
        yield return StartCoroutine(base.OnBeginTransitionIn());
    }

	/// <summary>
	/// Pads with nulls so every row gets exactly expectedItems entries: with 2 per row and 5 tasks,
	/// row 2 receives task 4 and a null. During the tutorial, the tutorial task's button is
	/// registered and the tutorial pointer is moved onto it.
	/// </summary>
	void ConfigureInstance(Transform t, int pos)
	{
		TaskRowListItemController rowController = t.GetComponent<TaskRowListItemController>();
		List<TaskListInstance> tasksToAdd = new List<TaskListInstance>();
		for(int i = 0; i < expectedItems; i++)
		{
			int index = expectedItems * pos + i;
			tasksToAdd.Add( (index < taskList.Count) ? taskList[index] : null);
		}

		rowController.Configure(tasksToAdd.ToArray(), ShowTaskDetail);

		if(IsInTutorial){
            int index = tasksToAdd.FindIndex(ins => ins != null && ins.taskDM != null && ins.taskDM.id == "DT_Task");
            if (index >= 0) {
                tutorialController.availableButtons.Add(rowController.items[index].GetComponent<UIButton>());
                tutorialController.container.transform.position = rowController.items[index].transform.position;
            }
        }
	}

	void UpdateUI(bool firstUpdate)
	{
		// Stops any pending refresh by name, which matches the string-started coroutine below, so
		// only one countdown is ever waiting.
		StopCoroutine("ProgressCountdown");

		// 0 means no in-progress task has been seen yet; otherwise it holds the earliest end
		// timestamp.
		long closestTaskEnd = 0;

		foreach (TaskListManager m in managerDict.Values)
		{
			m.count = 0;
		}

		foreach (TaskListInstance t in taskDict.Values)
		{
			t.UpdateStatus();

			// A task is counted in every manager whose filter accepts it.
			foreach (TaskListManager m in managerDict.Values)
			{
				if (m.Filter(t))
				{
					m.count += 1;
				}
			}

			if (managerDict[TaskFilter.IN_PROGRESS].Filter(t))
			{
				if(closestTaskEnd == 0)
				{
					closestTaskEnd = t.taskDM.progress.firstEndTs;
				}
				else
				{
					closestTaskEnd = Math.Min(closestTaskEnd, t.taskDM.progress.firstEndTs);
				}
			}
		}

		othersButtonLabel.SetLocalizationParameters(new object[]{ managerDict[TaskFilter.OTHERS].count });
		inProgressButtonLabel.SetLocalizationParameters(new object[]{ managerDict[TaskFilter.IN_PROGRESS].count });
		completedButtonLabel.SetLocalizationParameters(new object[]{ managerDict[TaskFilter.COMPLETED].count });

		SetTagActive(othersNewTag, TaskFilter.OTHERS);
		SetTagActive(completedNewTag, TaskFilter.COMPLETED);

		ChangeFilter(currentFilter, firstUpdate);

		if(closestTaskEnd > 0)
		{
			StartCoroutine("ProgressCountdown", closestTaskEnd);
		}
	}

	/// <summary>
	/// Returns before Start has created the dictionary. On the others tab, true is stored under
	/// each listed task's id in the tasks storage.
	/// </summary>
	void ChangeFilter(TaskFilter filter, bool goToTop)
	{
		if (taskDict == null)
		{
			return;
		}
		currentFilter = filter;
		taskList = taskDict.Values.Where(managerDict[currentFilter].Filter).ToList();
		taskList.Sort(managerDict[currentFilter].Sort);

		if (currentFilter == TaskFilter.OTHERS)
		{
			var storage = KeyValueStorage.Instance(KeyValueStorage.Storage.TASKS);
			taskList.ForEach(t => storage.SetValueAsync(t.taskDM.id, true));
		}

		int itemsCount = taskList.Count;

		emptyContainer.SetActive(itemsCount == 0);
		// Rounds up to whole rows, as ConfigureInstance expects.
		table.ReloadData(itemsCount / expectedItems + ( itemsCount % expectedItems == 0 ? 0 : 1));
		if (goToTop)
		{
            if (IsInTutorial){
                int tutorialIndex = taskList.FindIndex(t => t.taskDM.id == "DT_Task");
                if (tutorialIndex < 0) {
                    Log.Error("Couldn't find tutorial task");
                    table.GotoTop();
                }
                else {
                    // Scrolls to the row holding the tutorial task: index 5 with 2 per row is row
                    // 2.
                    table.GotoListItem(tutorialIndex / expectedItems, false);
                }

            } else {
			    table.GotoTop();
            }
		}

		table.listContainer.gameObject.SetActive(false);
		table.listContainer.gameObject.SetActive(true);

	}

	/// <summary>
	/// ts is a server timestamp in milliseconds: an end 90,000 ms ahead waits 90 seconds, and a
	/// past timestamp gives a non-positive wait.
	/// </summary>
	IEnumerator ProgressCountdown(long ts)
	{
		float seconds = 1f * (ts - TimeUtility.ServerTs) / 1000f;
		yield return new WaitForSeconds(seconds);
		UpdateUI(false);
	}

    /// <summary>
    /// Dynamic tutorials are queued only once the main tutorial is done: those grouped with this
    /// task, then the box one if the task has box rewards, then the special one for special tasks.
    /// </summary>
    void ShowTaskDetail(TaskDM taskDM, bool isReady)
    {
        if (IsInTutorial)
        {
            TutorialState.Advance();
        }
        Queue<string> pendingDT = new Queue<string>();
        if (TutorialState.IsDone)
        {
            foreach (var tutorialId in dynamicTutorialIds)
            {
                DynamicTutorialsDM dynamicTutorial = ClientDataModel.current.dynamicTutorialsDM.TryGetValue(tutorialId);
                if (dynamicTutorial != null && dynamicTutorial.groupKey == taskDM.id)
                {
                    pendingDT.Enqueue(tutorialId);
                }
            }
            if(taskDM.progress.boxRewards.Count > 0)
            {
                pendingDT.Enqueue(boxDynamicTutorialId);
            }
            if(taskDM.taskType == TaskType.SPECIAL)
            {
                pendingDT.Enqueue(specialDynamicTutorialId);
            }
        }

        ShowTaskDetail(taskDM, isReady, pendingDT);
    }

	/// <summary>
	/// Each call dequeues one tutorial and passes itself as that tutorial's callback, so they run
	/// one after another before the detail opens; an empty queue goes straight to the detail.
	/// </summary>
	void ShowTaskDetail(TaskDM taskDM, bool isReady, Queue<string> pendingDT)
	{
		if(pendingDT.Count > 0){
			DynamicTutorialsState.instance.CheckStepById(pendingDT.Dequeue(), taskDM.forceSide, () => {
				ShowTaskDetail(taskDM, isReady, pendingDT);
			});
			return;
		}

		Action goShowTaskDetail = () =>
		{
			PopupManager.ShowPopup(
				PopupDataModel.TaskDetail(taskDM, (resp) => { ShowTaskResults(taskDM, resp); }, 
					() => { OnTaskComplete(taskDM); }));
		};

		if (isReady && currentFilter == TaskFilter.OTHERS)
		{
			// On the others tab, opening a ready task clears its new flag unless it is already
			// complete, and the tag is refreshed only when it was cleared.
			taskDict[taskDM.id].notification = !taskDM.progress.isComplete;
            if (!taskDict[taskDM.id].notification)
            {
                SetTagActive(othersNewTag, TaskFilter.OTHERS);
            }
		}

		// Warns when the task would end after the special window closes. For example, now
		// 1,000,000 ms plus 600 s gives 1,600,000, past an end of 1,500,000, so the confirm popup
		// is shown first and the detail opens only on OK.
		if (isReady && taskDM.taskType == TaskType.SPECIAL && taskDM.specialEndTs > 0 
			&& (TimeUtility.ServerTs + taskDM.durationSeconds * 1000) > taskDM.specialEndTs)
		{
			string title = AppLocalization.instance.Get("TaskAcceleratorWarning_Title");
			string msg = AppLocalization.instance.Get("TaskAcceleratorWarning_Message");
			PopupManager.ShowPopup(PopupDataModel.CancelOk(title, msg, goShowTaskDetail, null, 
				SceneRegistry.GenericPopUpScene));
		}
		else
		{
			goShowTaskDetail();
		}
    }

	void ShowTaskResults(TaskDM taskDM, TaskClaimResponse resp)
	{
		UpdateUI(false);
		if (resp != null)
		{
			StartCoroutine(ShowTaskResultsCoroutine(taskDM,resp));
		}
	}

	/// <summary>
	/// Waits until no popup is open before showing the results. While the tutorial is unfinished,
	/// closing them marks it done and leaves the scene.
	/// </summary>
	IEnumerator ShowTaskResultsCoroutine(TaskDM taskDM, TaskClaimResponse resp)
	{
		while (PopupManager.PopupCount > 0)
		{
			yield return null;
		}
		PopupManager.ShowPopup(
			PopupDataModel.TaskResults(resp.payload, taskDM, () => { 
				if(!TutorialState.IsDone){
                    TutorialState.SetTutorialState(TutorialState.Step.TutorialDone);
                    OnBackButton();
				}
			}));
	}

	/// <summary>
	/// The completed task must already be in taskDict. Tasks whose prerequisite is the completed
	/// one are added if displayable and not yet listed, with the new flag set only when their
	/// stored status is ready.
	/// </summary>
	void OnTaskComplete(TaskDM completedTask)
	{
		IEnumerable<TaskDM> otherTasks = ClientDataModel.current.tasksDM.Values.Where(t => t.prerequisite_taskId == completedTask.id);
		TaskProgress.TaskStatus storedStatus = (UserProfileUtils.instance.taskNotifications).TryGetValueDefault(completedTask.id, TaskProgress.TaskStatus.LOCKED);
		taskDict[completedTask.id].notification = (storedStatus == TaskProgress.TaskStatus.READY);
		// The queries are lazy and enumerate the tasks data model rather than taskDict, so adding
		// to taskDict inside the loop does not disturb them.
		IEnumerable<TaskDM> newTasks = otherTasks.Where(t => !taskDict.ContainsKey(t.id) && t.canDisplay);
		foreach (TaskDM newTask in newTasks)
		{
			storedStatus = (UserProfileUtils.instance.taskNotifications).TryGetValueDefault(newTask.id, TaskProgress.TaskStatus.LOCKED);
			taskDict.Add(newTask.id, new TaskListInstance
			{
				taskDM = newTask, 
				notification = (storedStatus == TaskProgress.TaskStatus.READY)
			});
		}

		// Of the follow-up tasks, those unlocked with their required world unlocked are reported.
		TaskDM[] unlockedTasks = otherTasks.Where(t => !t.isLocked && t.isReqWorldUnlocked).ToArray();
		Reporting.TaskUnlock(unlockedTasks);
    }

	void SetTagActive(GameObject tag, TaskFilter filter)
	{
		// The tag shows when any task the tab's filter accepts is flagged as new.
		tag.SetActive(taskDict.Values.Where(t => managerDict[filter].Filter(t)).Any(t => t.notification));
	}

	public void OnOthersClick()
	{
		// Ignored until Start has finished, and when the tab is already selected.
		if (!tutorialReady || currentFilter == TaskFilter.OTHERS)
		{
			return;
		}
		ChangeFilter(TaskFilter.OTHERS, true);
	}

	public void OnProgressClick()
	{
		if (!tutorialReady || currentFilter == TaskFilter.IN_PROGRESS)
		{
			return;
		}
		ChangeFilter(TaskFilter.IN_PROGRESS, true);
	}

	public void OnCompletedClick()
	{
		if (!tutorialReady || currentFilter == TaskFilter.COMPLETED)
		{
			return;
		}
		ChangeFilter(TaskFilter.COMPLETED, true);
	}
}
