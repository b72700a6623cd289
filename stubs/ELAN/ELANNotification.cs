// Stand-in for the local-notification plug-in's GARVEVIK.ELANNotification (Easy Local Android Notifications): a notification that send() schedules through ELANManager.
namespace GARVEVIK
{
	public class ELANNotification
	{
		/// <summary>
		/// A notification sent with the ID of one still pending replaces it.
		/// </summary>
		public int ID;
		public string title;
		public string message;
		/// <summary>
		/// How long after send() the notification shows, in delayTypeTime units.
		/// </summary>
		public int delay;
		public EnumTimeType delayTypeTime;

		public void send()
		{
			ELANManager.Schedule( this );
		}
	}
}
