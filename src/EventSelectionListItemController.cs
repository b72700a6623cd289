/*
 * Fills one row of an event list from an event data model, showing one of three containers
 * (active, coming soon or ended) to match the event's state. Only the active branch also sets the
 * countdown end time, the title and the player's rank position, which it reads from the shared
 * event manager singleton.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class EventSelectionListItemController : MonoBehaviour 
{
    public UILabel titleLabel;
    public TimerController timer;
    public GameObject positionContainer;
    public UILabel positionLabel;

    public GameObject endedContainer;
    public GameObject activeContainer;
    public GameObject comingSoonContainer;

    /// <summary>
    /// Each branch sets all three containers itself, so a row that is configured again shows only
    /// its new state. An unknown state only logs an error and leaves the containers as they were.
    /// </summary>
    public void Configure(SWTDEventDM eventDM)
    {
        switch(eventDM.state)
        {
            case SWTDEventState.ACTIVE:
                this.ConfigureActive(eventDM);
                break;
            case SWTDEventState.COMING_SOON:
                this.ConfigureComingSoon(eventDM);
                break;
            case SWTDEventState.ENDED:
                this.ConfigureEnded(eventDM);
                break;
            default:
                Log.Error("EventSelectionListItemController: Unknown event state...needs to be implemented");
                break;
        }
    }

    public void ConfigureActive(SWTDEventDM eventDM)
    {
        this.activeContainer.SetActive(true);
        this.endedContainer.SetActive(false);
        this.comingSoonContainer.SetActive(false);
        this.timer.SetEndTime(eventDM.endTimeTs);
        // titleLabel
        EventDayDM currentEventDay = Singleton<SWTDEventManager>.instance.currentEventDay;
        // With no current event day, the title is just the localized event title. Otherwise
        // dayIndex fills the day format, so day 3 shows the day text, then " - ", then the event
        // title.
        if(currentEventDay == null)
        {
            this.titleLabel.text = Singleton<AppLocalization>.instance.Get("UI_EventTitle");
        } else {
            string unlocalizeDayText = string.Format(Singleton<AppLocalization>.instance.Get("UI_Day"), currentEventDay.dayIndex);
            this.titleLabel.text = string.Format("{0} - {1}", 
                unlocalizeDayText, Singleton<AppLocalization>.instance.Get("UI_EventTitle"));
        }
        
        // position
        string currentRankPosition = Singleton<SWTDEventManager>.instance.managerController.GetUserRankPosition();
        // A null rank means no position is known, so the container is hidden and the label is left
        // untouched.
        this.positionContainer.SetActive(currentRankPosition != null);
        if(currentRankPosition != null)
        {
            this.positionLabel.SetLocalizationParameters(currentRankPosition);
        }
    }

    public void ConfigureComingSoon(SWTDEventDM eventDM)
    {
        this.activeContainer.SetActive(false);
        this.endedContainer.SetActive(false);
        this.comingSoonContainer.SetActive(true);
    }

    public void ConfigureEnded(SWTDEventDM eventDM)
    {
        this.activeContainer.SetActive(false);
        this.endedContainer.SetActive(true);
        this.comingSoonContainer.SetActive(false);
    }
}
