/*
 * Schedules the game's local notifications through the ELAN notification classes.
 * PushRemainingNotifications reads the current user profile and ClientDataModel.current and works
 * out a delay for each case that is still pending: retention messages, first win, energy refill,
 * daily store refresh and task completion. It sends each one through
 * SendDelayedNotificationInSeconds, which builds and sends a single ELANNotification. Every
 * notification in a category carries that category's fixed ID, so several retention, store or task
 * notifications share one ID. ClearAllNotifications cancels everything scheduled, but only once
 * retention message data is loaded.
 */
using System;
using GARVEVIK;
using BridaFen.Common.Singleton;
using UnityEngine;

public class NotificationManager
{
    /// <summary>
    /// Holds the notification most recently built; each send replaces it, and it is static, so it
    /// is shared across all calls.
    /// </summary>
    private static ELANNotification androidNotification;

    /// <summary>
    /// One fixed ID per notification category, passed as the ID of every notification sent for that
    /// category.
    /// </summary>
    private class NOTIFICATION_IDS
    {
        public const int RETENTION_ID = 1;
        public const int FIRST_WIN_ID = 2;
        public const int ENERGY_REFILL_ID = 3;
        public const int DAILY_STORE_ID = 4;
        public const int TASK_FINISH_ID = 5;
    }

    public static void SendDelayedNotificationInSeconds( int id, string title, string message, double delayInSeconds )
    {
        androidNotification = new ELANNotification();
        androidNotification.ID = id;
        // The cast truncates toward zero, so a delay of 90.9 seconds is scheduled as 90 seconds
        // and -5.5 becomes -5.
        androidNotification.delay = ( int )delayInSeconds;
        androidNotification.message = message;
        androidNotification.title = title;
        androidNotification.delayTypeTime = EnumTimeType.SECOND;
        androidNotification.send();
    }

    public static void SendDelayedNotificationInHours( int id, string title, string message, double delayInHours )
    {
    	// Converts hours to seconds before delegating, e.g. 1.5 hours becomes 5400 seconds.
    	SendDelayedNotificationInSeconds( id, title, message, delayInHours * 3600 );
    }

    public static void ClearAllNotifications()
    {
        // Leaves scheduled notifications untouched while the client data model or its retention
        // messages are not loaded.
        if( ClientDataModel.current == null || ClientDataModel.current.retentionMessageDM == null )
        {
            return;
        }

        ELANManager.CancelAllNotifications();
    }

    public static void PushRemainingNotifications()
    {
        UserProfile userProfile = UserProfileManager.instance.userProfile;

        // Without a profile or a client data model, nothing is scheduled.
        if( userProfile == null ||
            ClientDataModel.current == null  )
        {
            return;
        }

        // **criteria 1** (hours after registration date)
        if( userProfile.basicUserData != null &&
            ClientDataModel.current.retentionMessageDM != null )
        {
	        // get registration date (truncate the time)
		    DateTime currentDate = TimeUtility.CreateDateFromTS( userProfile.basicUserData.registrationTs );
		    // Drops the time of day so elapsed time counts from the start of the registration day;
		    // someone who registered at 18:00, checked two hours later, has 20 elapsed hours.
		    currentDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day);

		    // get timespan between the current and the stored date
		    TimeSpan elapsedTimeSinceRegister = System.DateTime.UtcNow - currentDate;

            foreach( RetentionMessageDM retentionDM in ClientDataModel.current.retentionMessageDM.Values )
            {
                // Only retention entries still in the future are scheduled, each for the hours
                // remaining; an entry at 24 hours with 20 hours elapsed fires in 4 hours.
                if( retentionDM.hoursFromRegistering > elapsedTimeSinceRegister.TotalHours )
                {
                    // The localized text serves as both title and body, as in every category
                    // below.
                    string retentionMessage = AppLocalization.instance.Get( retentionDM.localizationId );
                    SendDelayedNotificationInHours(
                        NOTIFICATION_IDS.RETENTION_ID,
                        retentionMessage,
                        retentionMessage,
                        retentionDM.hoursFromRegistering - elapsedTimeSinceRegister.TotalHours
                    );
                }
            }
        }


        // **criteria 2** (First win pop-up will appear)
        if( userProfile.IsFirstWinEnable &&
            userProfile.FirstWinDeltaTime > 0)
        {
            string fwMessageText = AppLocalization.instance.Get( "fw_localnotification" );

            // FirstWinDeltaTime is divided by 1000 to get seconds, so 90000 becomes 90 seconds.
            SendDelayedNotificationInSeconds(
                NOTIFICATION_IDS.FIRST_WIN_ID,
                fwMessageText,
                fwMessageText,
                userProfile.FirstWinDeltaTime / 1000f
            );
        }


        // **criteria 3** (Energy Refill)
        if( ClientDataModel.current.IsFeatureEnabled( FeatureType.ENERGY_REFILL_NOTIFICATION )  )
        {
            //energy refill notification
            int currentMissionEnergy = userProfile.currentMissionEnergy;
            int maxMissionEnergy = userProfile.maxMissionEnergy;
            // The replenish rate is used as milliseconds per energy point, truncated to an int
            // here.
            int missionEnergyReplenishRate = (int)ClientDataModel.current.generalConfigDM.missionEnergyReplenishRate;

            // notification for energy only if needed
            if( userProfile.basicUserData != null &&
                currentMissionEnergy < maxMissionEnergy )
            {
                // elapsed time since last energy refill
                DateTime currentDate = TimeUtility.CreateDateFromTS( userProfile.basicUserData.lastEnergyRefilledTs );
                TimeSpan elapsedTimeSinceLastRefill = System.DateTime.UtcNow - currentDate;

                // Integer math: 3 missing points at 60000 ms each gives 3 * 60000 / 1000 = 180
                // seconds; after 50 seconds since the last refill, the notification is due in 130
                // seconds.
                int energyReplenishIntervalInSeconds = (maxMissionEnergy - currentMissionEnergy) * missionEnergyReplenishRate / 1000;
                string messageText = AppLocalization.instance.Get( "Energy_Refill_LocalNotification" );

                SendDelayedNotificationInSeconds(
                    NOTIFICATION_IDS.ENERGY_REFILL_ID,
                    messageText,
                    messageText,
                    energyReplenishIntervalInSeconds - elapsedTimeSinceLastRefill.TotalSeconds
                );
            }
        }

        //daily store local notification
        foreach( var item in ClientDataModel.current.dailyStoreDM.Values )
        {
            // Store items the player has no purchase record for get no notification.
            Purchase purchase = userProfile.purchases.TryGetValue( item.id );
            if( purchase != null )
            {
                // calculate time until refresh
                DateTime purchaseDate = TimeUtility.CreateDateFromTS( purchase.nextAvailabilityTs );
                // Only a refresh time still ahead of now is scheduled, for the seconds remaining.
                if( purchaseDate > System.DateTime.UtcNow )
                {
                   TimeSpan elapsedTimeUntilRefresh = purchaseDate - System.DateTime.UtcNow;

                   // This text comes straight from the store entry and does not go through
                   // AppLocalization.
                   string messageText = item.localNotification;
                    SendDelayedNotificationInSeconds(
                        NOTIFICATION_IDS.DAILY_STORE_ID,
                        messageText,
                        messageText,
                        elapsedTimeUntilRefresh.TotalSeconds
                    );
                }
            }
        }

        //task completed local notification
        foreach( Task task in userProfile.tasks.Values )
        {
            TaskDM taskDM = ClientDataModel.current.tasksDM.TryGetValue( task.taskId );

            // Skips tasks with no matching definition and tasks whose endTs is 0.
            if( taskDM != null && task.endTs > 0 )
            {
                DateTime taskDate = TimeUtility.CreateDateFromTS( task.endTs );
                // Tasks that have already finished get no notification; the rest fire when they
                // end.
                if( taskDate > System.DateTime.UtcNow )
                {
                    TimeSpan elapsedTimeUntilTaskFinish = taskDate - System.DateTime.UtcNow;

                    string messageText = AppLocalization.instance.Get( "TaskReady_Notification" );
                    SendDelayedNotificationInSeconds(
                        NOTIFICATION_IDS.TASK_FINISH_ID,
                        messageText,
                        messageText,
                        elapsedTimeUntilTaskFinish.TotalSeconds
                    );
                }
            }
        }
    }
}
