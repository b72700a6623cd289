// Stand-in for the local-notification plug-in's GARVEVIK.ELANManager (Easy Local Android Notifications): keeps the scheduled notifications, one per ID, as the device's notification service would; nothing is shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARVEVIK
{
	public static class ELANManager
	{
		public class ScheduledNotification
		{
			public int ID;
			public string message;
			public DateTime showAtUtc;
		}

		static readonly Dictionary<int, ScheduledNotification> scheduled = new Dictionary<int, ScheduledNotification>();

		/// <summary>
		/// The pending notifications, the soonest first.
		/// </summary>
		public static IList<ScheduledNotification> ScheduledNotifications
		{
			get { return scheduled.Values.OrderBy( n => n.showAtUtc ).ToList().AsReadOnly(); }
		}

		public static void CancelAllNotifications()
		{
			scheduled.Clear();
		}

		internal static void Schedule( ELANNotification notification )
		{
			scheduled[notification.ID] = new ScheduledNotification
			{
				ID = notification.ID,
				message = notification.message,
				showAtUtc = DateTime.UtcNow + Delay( notification.delay, notification.delayTypeTime )
			};
		}

		static TimeSpan Delay( int delay, EnumTimeType unit )
		{
			switch( unit )
			{
				case EnumTimeType.MINUTE:
					return TimeSpan.FromMinutes( delay );
				case EnumTimeType.HOUR:
					return TimeSpan.FromHours( delay );
				case EnumTimeType.DAY:
					return TimeSpan.FromDays( delay );
				default:
					return TimeSpan.FromSeconds( delay );
			}
		}
	}
}
