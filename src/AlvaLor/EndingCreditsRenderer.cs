/*
 * Runs the end credits in two phases and then leaves the scene. Start waits for the online state
 * and collects the entries placed under this object. Unless useLocalData is set in the editor, it
 * destroys them and builds new ones from the client data model's credits tables, sorted by
 * sortIndex. Every entry is then hidden. After startDelay the fading entries are shown one after
 * another, then the scroll entries, which are stacked top to bottom and moved up by a linear
 * tween. The replay methods stop what is running and rerun one or both phases; all of them share
 * the entry arrays, maxEntries and the tween.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween;

namespace AlvaLor {
public class EndingCreditsRenderer : SceneController {

	/// <summary>
	/// Seconds waited after every entry is hidden and before the first fading entry appears.
	/// </summary>
	public float startDelay = 0f;
	/// <summary>
	/// Length in seconds of each fading entry's visible period; the entry is switched off once it
	/// has passed.
	/// </summary>
	public float timeBetweenFadeEntries = 2.0f;
	/// <summary>
	/// Scroll speed in local units per second; the scroll lasts the stacked height divided by this,
	/// so 350 units at 10 take 35 seconds.
	/// </summary>
	public float scrollDownVSpeed = 10.0f;
	/// <summary>
	/// Maps the elapsed fraction of timeBetweenFadeEntries to alpha; the Lerp that reads it clamps
	/// its output to 0 to 1.
	/// </summary>
	public AnimationCurve fadeEntryCurve;
	public SimpleEntry fadeInOutEntriesPrefab;
	public ScrollDownEntry scrollObjectsContainerPrefab;
	public ScrollDownItem scrollObjectsItemPrefab;

	public GameObject fadeInOutEntriesContainer;
	public GameObject scrollObjectsContainer;

	/// <summary>
	/// Scene-authored entries are kept only when this is set and the game runs in the editor; in a
	/// player the data model entries are always built.
	/// </summary>
	public bool useLocalData = false;
	
	private SimpleEntry[] entries;
	private ScrollDownEntry[] scrollDownEntries;
	/// <summary>
	/// Count of fading entries, taken after any rebuild so it matches the array that is finally
	/// played.
	/// </summary>
	private int maxEntries;
	/// <summary>
	/// Read once in Start; ShowEntry uses it to cap how far an entry block may extend from the
	/// center.
	/// </summary>
	private float currentScreenHeight;
	/// <summary>
	/// Kept so a later scroll phase can kill the previous tween before starting a new one on the
	/// same parent.
	/// </summary>
	private Tweener scrollDownTweener = null;

	private IEnumerator Start() 
	{
		// Waits only when not already online, so the credits tables below are read after the
		// online state is reached.
		if (InitializationManager.instance.CurrentState != InitializationManager.State.OnlineReady)
		{
			yield return StartCoroutine( InitializationManager.instance.WaitForOnline() );
		}

		// Includes inactive children, so entries hidden in the scene are collected too.
		entries = GetComponentsInChildren<SimpleEntry>(true);
		scrollDownEntries = GetComponentsInChildren<ScrollDownEntry>(true);
    	
		if (!useLocalData || !Application.isEditor)
		{
			RemoveAllEntries();
			CreateNewEntriesFromDM();
			// Destroy takes effect at the end of the frame, so one frame passes before the old
			// objects are gone.
			yield return null;
		}

    	// Set after the rebuild; taken earlier it would count the destroyed scene entries.
    	maxEntries = entries.Length;
    	for (int i = 0; i < maxEntries; ++i)
    	{
    		entries[i].entryContainer.alpha = 0;
    		entries[i].entryContainer.gameObject.SetActive(false);
    	}

    	for (int i = 0; i < scrollDownEntries.Length; ++i)
    	{
    		scrollDownEntries[i].entryContainer.alpha = 0;
    		scrollDownEntries[i].entryContainer.gameObject.SetActive(false);
    	}

		currentScreenHeight = Screen.height;

		yield return new WaitForSeconds(startDelay);

		yield return StartCoroutine(ShowEachSimpleEntry());
		yield return StartCoroutine(ShowEachScrollDownEntry());
    	// Both phases are awaited in order, so the scene is popped only once the scroll tween
    	// completes.
    	SkipEndingCredits();
	}

	void RemoveAllEntries()
	{
		for (int i = 0; i < entries.Length; ++i)
		{
			Destroy(entries[i].gameObject);
			entries[i] = null;
		}
		
		for (int i = 0; i < scrollDownEntries.Length; ++i)
		{
			Destroy(scrollDownEntries[i].gameObject);
			scrollDownEntries[i] = null;
		}
	}
	
	void CreateNewEntriesFromDM()
	{
		List<CreditsTitleAndTextDM> creditsFirstContentAndText = ClientDataModel.current.creditsFirstContentsDM.Values.ToList();
		// Ascending by sortIndex; the loop below follows this order, so FadeInObjects_0 holds the
		// lowest index.
		creditsFirstContentAndText.Sort((CreditsTitleAndTextDM a, CreditsTitleAndTextDM b) => {
			return a.sortIndex - b.sortIndex;
		});
		
		entries = new SimpleEntry[creditsFirstContentAndText.Count];
		
		for (int i = 0, n = entries.Length; i < n; ++i)
		{
			var fadeInOutEntryController = (SimpleEntry) Instantiate(fadeInOutEntriesPrefab);
			fadeInOutEntryController.gameObject.name = "FadeInObjects_" + i;
			fadeInOutEntryController.gameObject.transform.SetParent(fadeInOutEntriesContainer.transform, false);
			// Titles are localization keys looked up here, while contentText is shown as stored.
			fadeInOutEntryController.titleLabel.text = AppLocalization.instance.Get(creditsFirstContentAndText[i].titleLocKey);
			fadeInOutEntryController.contentLabel.text = creditsFirstContentAndText[i].contentText;
			entries[i] = fadeInOutEntryController;
		}
		
		List<CreditsTitleAndContentsDM> creditsScrollDownObjects = ClientDataModel.current.creditsScrollObjectsDM.Values.ToList();
		creditsScrollDownObjects.Sort((CreditsTitleAndContentsDM a, CreditsTitleAndContentsDM b) => {
			return a.sortIndex - b.sortIndex;
		});
		
		scrollDownEntries = new ScrollDownEntry[creditsScrollDownObjects.Count];
		for (int i = 0, n = creditsScrollDownObjects.Count; i < n; ++i)
		{
			CreditsTitleAndContentsDM objectDM = creditsScrollDownObjects[i];
			var entryController = (ScrollDownEntry) Instantiate(scrollObjectsContainerPrefab);
			entryController.gameObject.name = "ScrollObject_" + i;
			// SetParent with false keeps the prefab's local position and scale under the
			// container.
			entryController.gameObject.transform.SetParent(scrollObjectsContainer.transform, false);
			entryController.titleLabel.text = AppLocalization.instance.Get(objectDM.mainTitleLocKey);
			
			// Entries without contents get only a title, and their size is then title, spacing and
			// offsets.
			if (objectDM.contents != null && objectDM.contents.Length > 0)
			{
				for (int j = 0, m = objectDM.contents.Length; j < m; ++j)
				{
					var scrollItemController = (ScrollDownItem) Instantiate(scrollObjectsItemPrefab);
					scrollItemController.gameObject.name = entryController.gameObject.name + "_Item_" + j;
					scrollItemController.gameObject.transform.SetParent(entryController.gameObject.transform, false);
					scrollItemController.leftText.text = AppLocalization.instance.Get(objectDM.contents[j].titleLocKey);
					scrollItemController.rightText.text = objectDM.contents[j].contentText;
				}
			}
			
			scrollDownEntries[i] = entryController;
		}
	}

	public void SkipEndingCredits()
	{
		SceneTransitionManager.PopScene();
	}

	public void ReplayEndingCredits()
	{
		// This also stops the running Start, so after a replay only StopAndPlayCoroutine pops the
		// scene.
		StopAllCoroutines();
		StartCoroutine(StopAndPlayCoroutine(ShowEachSimpleEntry(), ShowEachScrollDownEntry()));
	}

	public void ReplayScrollDownEntries()
	{
		StopAllCoroutines();
		// Only the scroll phase reruns; the fading entries stay hidden.
		StartCoroutine(StopAndPlayCoroutine(ShowEachScrollDownEntry()));
	}

	/// <summary>
	/// The running sequence was stopped with Start's, so the replay hides every entry, plays its
	/// parts in order and then closes the credits as Start would have.
	/// </summary>
	private IEnumerator StopAndPlayCoroutine(params IEnumerator[] coroutines)
	{
		for (int i = 0; i < maxEntries; ++i)
		{
			entries[i].entryContainer.gameObject.SetActive(false);
		}
		for (int i = 0; i < scrollDownEntries.Length; ++i)
		{
			scrollDownEntries[i].entryContainer.gameObject.SetActive(false);
		}
		yield return 0;
		// Each part is awaited before the next starts, so a full replay runs the fades first and
		// then the scroll.
		foreach (IEnumerator coroutine in coroutines)
		{
			yield return StartCoroutine(coroutine);
		}
		SkipEndingCredits();
	}

	private IEnumerator ShowEachSimpleEntry()
	{
    	int currentIndex = 0;
		// Entries play strictly one at a time; each ShowEntry hides its entry before the next
		// begins.
		while(currentIndex < maxEntries)
		{
			yield return StartCoroutine(ShowEntry(entries[currentIndex]));
			currentIndex++;
		}
	}

	private IEnumerator ShowEntry(SimpleEntry entry)
	{
		var titlePosition = entry.titleLabel.gameObject.transform.localPosition;
		var contentPosition = entry.contentLabel.gameObject.transform.localPosition;
		// The half-screen terms cancel, so this is the vertical gap between the labels: a title at
		// 40 and content at -20 give 60.
		var distanceBetweenTitleAndContent = Mathf.Abs(titlePosition.y + currentScreenHeight / 2f - (contentPosition.y + currentScreenHeight / 2f));
		Debug.Log("Distance between title and content: " + distanceBetweenTitleAndContent);
		var totalHeight = entry.titleLabel.printedSize.y + distanceBetweenTitleAndContent + entry.contentLabel.printedSize.y;
		// With a title 30 high, the gap of 60 and content 50 high, the block is 140 tall, so the
		// title moves to 70 and the content to 10, centering the block on zero; a taller block is
		// capped at half the screen height.
		var distanceFromCenter = Mathf.Clamp(totalHeight, 0f, currentScreenHeight) / 2f;
		Debug.Log(string.Format("Distance from center: {0}", distanceFromCenter));
		titlePosition.y = distanceFromCenter;
		contentPosition.y = titlePosition.y - distanceBetweenTitleAndContent;
		entry.titleLabel.gameObject.transform.localPosition = titlePosition;
		entry.contentLabel.gameObject.transform.localPosition = contentPosition;
		
		entry.entryContainer.gameObject.SetActive(true);
        yield return 0;
		
		Debug.Log("Showing entry ...");
    	var startTime = Time.time;
		float elapsed = 0;
		// Alpha is sampled once per frame from the curve; with the default of 2 seconds, one
		// second in reads the curve at 0.5.
		while(elapsed < timeBetweenFadeEntries)
		{
			elapsed = Time.time - startTime;
			var currentAlpha = Mathf.Lerp(0f,1f, fadeEntryCurve.Evaluate(elapsed / timeBetweenFadeEntries));
			entry.entryContainer.alpha = currentAlpha;
			yield return 0;
		}
		
		// The entry is switched off once its time is up, whatever alpha the curve last produced.
		entry.entryContainer.gameObject.SetActive(false);
		Debug.Log("Finish show entry");
	}

	private IEnumerator ShowEachScrollDownEntry()
	{
		// StopAllCoroutines does not stop tweens, so an earlier scroll tween can still be alive
		// here and is killed before the parent is reset.
		if (scrollDownTweener != null)
		{
			scrollDownTweener.Kill();
			scrollDownTweener = null;
		}

    	float nextYPosition = 0f;
    	int count = 0;
    	int max = scrollDownEntries.Length;
		while (count < max)
		{
           	var currentPosition = scrollDownEntries[count].entryContainer.gameObject.transform.localPosition;
           	// Entries are stacked downward from zero: sizes 200 and 150 place them at 0 and -200
           	// and leave nextYPosition at -350.
           	currentPosition.y = nextYPosition;
           	scrollDownEntries[count].entryContainer.gameObject.transform.localPosition = currentPosition;
           	// Must run before size is read, because it fills the items array that size sums.
           	scrollDownEntries[count].SetItemsYPosition();

           	nextYPosition -= scrollDownEntries[count].size;

		   	scrollDownEntries[count].entryContainer.gameObject.SetActive(true);
			// Not awaited, so all scroll entries fade in together while the scroll runs.
			StartCoroutine(FadeInScrollDownEntry(scrollDownEntries[count]));
			count++;
		}

		float velocity = scrollDownVSpeed;
		float duration = Mathf.Abs(nextYPosition) / velocity;
		// With no scroll entries there is nothing to scroll. The shared parent is reset to the
		// origin before tweening.
		if (max == 0)
		{
			yield break;
		}
		var parent = scrollDownEntries[0].entryContainer.transform.parent;
		parent.localPosition = Vector3.zero;
		// Velocity times duration equals the stacked height, so the parent rises by exactly 350 in
		// the example above.
		var finalPosition = parent.transform.localPosition + Vector3.up * velocity * duration;
		scrollDownTweener = HOTween.To(parent, duration, new TweenParms().Prop("localPosition", finalPosition).Ease(EaseType.Linear));
		yield return StartCoroutine(scrollDownTweener.WaitForCompletion());
		Log.Debug("ScrollDown Entries animation finished");
	}

	private IEnumerator FadeInScrollDownEntry(ScrollDownEntry entry)
	{
		// Fixed two-second linear fade, independent of timeBetweenFadeEntries and fadeEntryCurve.
		var duration = 2.0f;

		entry.entryContainer.alpha = 0;

		float t = 0.0f;
		var startUpTime = Time.time;

		while (t < duration)
		{
			entry.entryContainer.alpha = Mathf.Lerp(0f, 1f, t / duration);
		    yield return 0;
			t = Time.time - startUpTime;
		}
	}
}
}
