/*
 * Draws a fill bar and a localized percentage label for a counted loading task. Callers set title
 * and fullCount, reset with InitializeCounter and report progress through AddToCount. Each change
 * marks the view dirty, and Update redraws it once per dirty frame, but only after a non-empty
 * title has been set.
 */
using UnityEngine;
using BridaFen.ABM;
using BridaFen.Common.Singleton;

public class LoadingBarController : MonoBehaviour {
	
	public UISprite barSprite;
	public UILabel loadingLabel;

	[HideInInspector]
	public int fullCount {
		get {
			return this._fullCount;
		}
		set {
			this._fullCount = value;
			isDirty = true;
		}
	}

	[HideInInspector]
	public string title {
		get {
			return this._title;
		}
		set {
			this._title = value;
			isDirty = true;
			if(!loadingLabel.gameObject.activeSelf) {
				loadingLabel.gameObject.SetActive(true);
			}
		}
	}

	private int		_fullCount;
	private int 	count;
	private string	_title;
	private bool	isDirty = true;

	public void InitializeCounter() {
		this.count = 0;
	}
	
	void Awake() {
		loadingLabel.gameObject.SetActive(false);
		barSprite.fillAmount = 0f;
	}

	public void AddToCount(int n = 1) {
		this.count += n;
		isDirty = true;
	}
	
	void Update () {
		// Update bar view.
		if(string.IsNullOrEmpty(this.title)) {
			return;
		}
		
		if(isDirty) {
			// A zero fullCount yields 0 instead of dividing by zero. For example, count 1 of
			// fullCount 2 gives 0.5, which the label shows as 50.
			float fillAmount = this.fullCount == 0 ? 0 : (float)this.count/(float)this.fullCount;
			this.barSprite.fillAmount = fillAmount;
			
			this.loadingLabel.SetLocalizationParameters(this.title, Mathf.RoundToInt(100 * fillAmount));
			isDirty = false;
		}
	}

}
