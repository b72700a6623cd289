using UnityEngine;
using System;

/// <summary>
/// Utility methods for doing stuff with time
/// </summary>
public static class TimeUtility
{
    public static long DayInMilliseconds = 86400000;

	/// <summary>
	/// Kind is Unspecified, so the subtraction in DeviceTs compares ticks only and treats this as
	/// UTC midnight.
	/// </summary>
	private static DateTime epochTime = new DateTime(1970, 1, 1, 0, 0, 0);

    public static long serverDelta { get; private set; }

    public static long DeviceTs
    {
        get { return (long) (DateTime.UtcNow - epochTime).TotalMilliseconds; }
    }

    public static void SetServerTime(long serverTs)
    {
        // Stores the offset from the device clock, so ServerTs keeps advancing with the device
        // clock between syncs.
        serverDelta = serverTs - DeviceTs;
    }

    public static long ServerTs 
    { 
        get
        {
            return DeviceTs + serverDelta;
        }
    }

	public static long DateTimeToMilliseconds(DateTime date)
	{
		// A local-time date is not converted to UTC here, unlike StringToMillisecondsTs.
		return (long) (date - epochTime).TotalMilliseconds;
	}

	public static DateTime CreateDateFromTS(long ts)
	{
		// Milliseconds since the epoch are converted to ticks, 10000 per millisecond.
		DateTime newDate = new DateTime((ts * TimeSpan.TicksPerMillisecond) + epochTime.Ticks);
		return newDate;
	}

    /// <summary>
    /// Takes in seconds and converts it to a MM:ss formatted string.
    /// </summary>
    public static string SecondsToMsFormat(float timeSeconds)
    {
		int m = Mathf.FloorToInt(timeSeconds / 60);
		// Seconds are rounded up, so 59.5 seconds shows as 00:60 rather than 01:00.
		int s = Mathf.CeilToInt(timeSeconds - (m * 60));
        return string.Format("{0:00}:{1:00}", m, s);
    }

    /// <summary>
    /// Takes in seconds and converts it to a HH:MM:ss formatted string.
    /// </summary>
    public static string SecondsToHMSFormat(float timeSeconds)
    {
        int h = Mathf.FloorToInt(timeSeconds / 3600);
        timeSeconds -= h * 3600;
        int m = Mathf.FloorToInt(timeSeconds / 60);
        timeSeconds -= m * 60;
        // Rounding up can likewise show 60 in the seconds field.
        int s = Mathf.CeilToInt(timeSeconds);
        return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
    }

	/// <summary>
    /// Converts a date string that can be parsed by DateTime.TryParse to milliseconds
    /// by contructing a DateTime with 1970/01/01 00:00:00 as origin.
    /// </summary>
    /// <param name="date">The date string to convert</param>
    /// <returns>milliseconds from date ctor( "1970/01/01 00:00:00" )</returns>
    public static long StringToMillisecondsTs(string date)
    {
        //avoid spam on parse errors
        if(string.IsNullOrEmpty(date))
            return 0;

        DateTime dateTime;
        if (!DateTime.TryParse(date, out dateTime))
        {
            Log.Error("Trying to parse a non valid date -> {0}", date);
            return 0;
        }
        // Parsed times are made UTC before the epoch offset is taken.
        dateTime = dateTime.ToUniversalTime();

        long ts = (long)(dateTime - epochTime).TotalMilliseconds;
        return ts;
    }
}
