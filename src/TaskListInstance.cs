/// <summary>
/// Status is a snapshot; it changes only when UpdateStatus is called.
/// </summary>
public class TaskListInstance {
    public TaskDM taskDM;
    public bool notification;
    public TaskProgress.TaskStatus taskStatus { get; private set; }

    public void UpdateStatus() {
        taskStatus = taskDM.progress.status;
    }
}
