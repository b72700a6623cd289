using System;

public static class ParseUtility
{
	/// <summary>
	/// The member of the enum with exactly that name; null for any other text, numbers included.
	/// </summary>
	public static Enum ParseEnum(Type enumType, string value)
	{
		if (string.IsNullOrEmpty(value) || Array.IndexOf(Enum.GetNames(enumType), value) < 0)
		{
			return null;
		}
		return (Enum)Enum.Parse(enumType, value);
	}

	/// <summary>
	/// The member of T with that name; for any other text the error is logged with the context
	/// and T's default value is returned.
	/// </summary>
	public static T ParseEnum<T>(string value, string context) where T : struct, Enum
	{
		T result = default(T);
		if (!TryParseEnum<T>(value, ref result))
		{
			Log.Error("{0}: '{1}' is not a {2}", context, value, typeof(T).Name);
		}
		return result;
	}

	/// <summary>
	/// Sets result to the member of T with that name and returns true; leaves it and returns false
	/// for any other text.
	/// </summary>
	public static bool TryParseEnum<T>(string value, ref T result) where T : struct, Enum
	{
		Enum parsed = ParseEnum(typeof(T), value);
		if (parsed == null)
		{
			return false;
		}
		result = (T)parsed;
		return true;
	}
}
