// Stand-in for the local-notification plug-in's GARVEVIK.EnumTimeType (Easy Local Android Notifications): the unit of a notification's delay.
namespace GARVEVIK
{
	public enum EnumTimeType
	{
		SECOND,
		MINUTE,
		HOUR,
		DAY
	}
}
