/*
 * Counts a UILabel down to an end timestamp and rewrites its text every frame. Start binds one of
 * four formatter methods from formatType. It then takes the end time from a data model entry or a
 * timestamp string, or leaves it for code to set through SetEndTime, and localizes the extra
 * texts. Update derives the seconds left from the server clock and hands them to the bound
 * formatter. At zero it raises onReachedZero once, shows the zero message if there is one, and
 * clears endTime so later frames do nothing.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

[RequireComponent(typeof(UILabel))]
public class TimerController : MonoBehaviour {

	public enum FormatType {
		DhmsFormatType,
		HmsFormatType,
		MsFormatType,
		OnlySeconds
	}
	
	public delegate void ReachedZeroHandler();
	public event ReachedZeroHandler onReachedZero;

	public enum TimerDateType {
		/// <summary>
		/// ControlledByCode matches no case in SetEndTimeByConfig, so the timer stays idle until
		/// SetEndTime is called.
		/// </summary>
		ControlledByCode,
		ByCustomTimeDate,
		ByDataModelId,
	}

	public TimerDateType dateType;
	public string timerId;
	public string timeStamp;
	public string additionalText = string.Empty;
	public string messageWhenReacheZero;
	public bool messageWhenReachZeroIslocKey;
	public bool additionalTextIsLocKey;
	delegate void UpdateTimeDelegate(float tempEndTime);
	/// <summary>
	/// Bound once in Start and called from Update, so Start has to run before the first counting
	/// frame.
	/// </summary>
	UpdateTimeDelegate UpdateTime;
	public FormatType formatType;
	/// <summary>
	/// Zero means no countdown is running, and Update returns early on it.
	/// </summary>
	protected long endTime;
	protected UILabel label;

	void Start() {
		label = GetComponent<UILabel>();
		label.text = string.Empty;
		
		switch(formatType) {
		case FormatType.OnlySeconds:
			UpdateTime = UpdateOnlySeconds;
			break;
		case FormatType.MsFormatType:
			UpdateTime = UpdateMsFormat;
			break;
		case FormatType.HmsFormatType:
			UpdateTime = UpdateHmsFormat;
			break;
		case FormatType.DhmsFormatType:
			UpdateTime = UpdateDhmsFormat;
			break;
		default:
			UpdateTime = UpdateDhmsFormat;
			break;
		}
		SetEndTimeByConfig();
		SetAdditionalTexts();
	}

	void SetEndTimeByConfig() {
		switch(dateType) {
		case TimerDateType.ByDataModelId:
				TimerDM dm = ClientDataModel.current.timersDM.TryGetValue(timerId);
				if(dm == null) {
					Log.Error("Localization key not found ({0}), unable to start timer ...", timerId);
					// Destroying this component leaves the label with the empty text set in Start.
					Destroy(this);
					return;
				}
				SetEndTime(TimeUtility.StringToMillisecondsTs(dm.endDate));
			break;
			
		case TimerDateType.ByCustomTimeDate:
			SetEndTime(TimeUtility.StringToMillisecondsTs(timeStamp));
			break;
		}
	}
	

	void SetAdditionalTexts() {
		if(!string.IsNullOrEmpty(additionalText) && additionalTextIsLocKey) {
			additionalText = AppLocalization.instance.Get(additionalText);
		}
		
		if(!string.IsNullOrEmpty(messageWhenReacheZero) && messageWhenReachZeroIslocKey) {
			messageWhenReacheZero = AppLocalization.instance.Get(messageWhenReacheZero);
		}
	}

	public void SetEndTime(long endTime) {
		this.endTime = endTime;
	}
	
	public float GetEndTime() { return endTime; }

	protected virtual void Update () {
		if(endTime == 0) return;
		
		// The remaining time is endTime minus ServerTs, divided by 1000, and the formatters read
		// it as seconds. For example, a difference of 5500 gives 5.5, which shows as 5 because
		// every formatter floors.
		float tempEndTime = (endTime - TimeUtility.ServerTs) / 1000f;
		if(tempEndTime <= 0) {
			if(onReachedZero!=null) {
				onReachedZero();
			}
			
			if(!string.IsNullOrEmpty(messageWhenReacheZero)) {
				label.text = string.Format("{0} {1}", additionalText , messageWhenReacheZero);
			} else {
				UpdateTime(0);
			}
			
			// Clearing endTime makes this branch run only once, so the event and the message do
			// not repeat each frame.
			endTime = 0;
			return;
		}
		UpdateTime(tempEndTime);
	}
	/// <summary>
	/// Worked example: 93784 seconds gives 1 day (86400 removed), then 2 hours, 3 minutes and 4
	/// seconds. Because days is 1, only "1 day" is shown. Under a day, 7384 seconds shows as
	/// 2:03:04. The text holds placeholders that are filled through SetLocalizationParameters.
	/// </summary>
	protected void UpdateDhmsFormat(float tempEndTime) {
		int days = Mathf.FloorToInt(tempEndTime / (3600 * 24));
		tempEndTime -= (int)days * 3600 * 24;
		
		int hours = Mathf.FloorToInt(tempEndTime / 3600f);
		tempEndTime -= (int)hours * 3600;
		
		int minutes = Mathf.FloorToInt(tempEndTime / 60f);
		tempEndTime -= (int)minutes * 60;
		
		int seconds = Mathf.FloorToInt(tempEndTime);
		
		if(days == 1) {
			label.text = additionalText + " {0} day";
			label.SetLocalizationParameters(days);
		}
		else if(days > 1) {
			label.text = additionalText + " {0} days";
			label.SetLocalizationParameters(days);
		}
		else {
			label.text = additionalText + " {0}:{1:00}:{2:00}";
			label.SetLocalizationParameters(hours, minutes, seconds);
		}
	}

	/// <summary>
	/// Hours are not capped at 24, so 93784 seconds shows as 26:03:04.
	/// </summary>
	void UpdateHmsFormat(float tempEndTime) {
		int hours = Mathf.FloorToInt(tempEndTime / 3600f);
		tempEndTime -= (int)hours * 3600;
		
		int minutes = Mathf.FloorToInt(tempEndTime / 60f);
		tempEndTime -= (int)minutes * 60;
		
		int seconds = Mathf.FloorToInt(tempEndTime);
		
		label.text = additionalText + " {0}:{1:00}:{2:00}";
		label.SetLocalizationParameters(hours, minutes, seconds);
	}
	
	/// <summary>
	/// Minutes are not capped at 60, so 3725 seconds shows as 62:05.
	/// </summary>
	void UpdateMsFormat(float tempEndTime) {
		int minutes = Mathf.FloorToInt(tempEndTime / 60f);
		tempEndTime -= (int)minutes * 60;
		
		int seconds = Mathf.FloorToInt(tempEndTime);
		label.text = additionalText + " {0}:{1:00}";
		label.SetLocalizationParameters(minutes, seconds);
	}

	void UpdateOnlySeconds(float tempEndTime) {
		int seconds = Mathf.FloorToInt(tempEndTime);
		label.text = additionalText + " " + seconds;
	}
}
