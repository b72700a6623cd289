/*
 * Builds a fixed row of amount item copies in Awake and fills them in order from a task array.
 * Awake must have run before Configure, because Configure walks the items array.
 */
using UnityEngine;
using System;

public class TaskRowListItemController : MonoBehaviour {
    public TaskListItemController itemPrefab;
    public TaskListItemController[] items { get; private set; }
    public int amount;

    private void Awake() {
        items = new TaskListItemController[amount];
        for (var i = 0; i < amount; ++i) {
            items[i] = Instantiate(itemPrefab) as TaskListItemController;
            transform.MakeChild(items[i].transform, gameObject.layer);
        }
    }

    public void Configure(TaskListInstance[] tasks, Action<TaskDM, bool> cb) {
        for (var i = 0; i < items.Length; ++i) {
            // Slots past the array's end get null and hide themselves. For example, with amount 3
            // and two tasks, the third slot is hidden. Tasks past items.Length are ignored.
            items[i].Configure(i < tasks.Length ? tasks[i] : null, cb);
        }
    }
}
