/*
 * Holds a value a coroutine waits on until isDone is set; Cancel flags error and canceled but
 * leaves isDone alone.
 */
using System.Collections;

public class AsyncResult<T> {
	public bool error;
	public bool isDone;
	public T value;

	public bool canceled { get; private set; }

	public IEnumerator WaitForCompletition() {
		while (!isDone) {
			yield return null;
		}
	}

	public void Initialize() {
		error = false;
		isDone = false;
		value = default(T);
	}

	public void Cancel() {
		error = true;
		canceled = true;
	}
}
