using System;

namespace BridaFen.Common
{
	/// <summary>
	/// The game's log: each level formats its message with its arguments (as string.Format) and writes it
	/// through Unity's Debug log; the context, when given, names the object that logs.
	/// </summary>
	public class Log
	{
		public static void Debug(string format, params object[] args)
		{
			UnityEngine.Debug.Log(Format("DEBUG", null, format, args));
		}

		public static void Debug(UnityEngine.Object context, string format, params object[] args)
		{
			UnityEngine.Debug.Log(Format("DEBUG", context, format, args));
		}

		public static void Info(string format, params object[] args)
		{
			UnityEngine.Debug.Log(Format("INFO", null, format, args));
		}

		public static void Info(UnityEngine.Object context, string format, params object[] args)
		{
			UnityEngine.Debug.Log(Format("INFO", context, format, args));
		}

		/// <summary>
		/// Info that is kept in production builds too.
		/// </summary>
		public static void InfoProd(string format, params object[] args)
		{
			UnityEngine.Debug.Log(Format("INFO", null, format, args));
		}

		public static void Warning(string format, params object[] args)
		{
			UnityEngine.Debug.LogWarning(Format("WARNING", null, format, args));
		}

		public static void Warning(UnityEngine.Object context, string format, params object[] args)
		{
			UnityEngine.Debug.LogWarning(Format("WARNING", context, format, args));
		}

		public static void Error(string format, params object[] args)
		{
			UnityEngine.Debug.LogError(Format("ERROR", null, format, args));
		}

		public static void Error(UnityEngine.Object context, string format, params object[] args)
		{
			UnityEngine.Debug.LogError(Format("ERROR", context, format, args));
		}

		/// <summary>
		/// A message with no arguments is written as it is (it may hold braces); one whose placeholders
		/// don't match its arguments is written with the arguments after it.
		/// </summary>
		private static string Format(string level, UnityEngine.Object context, string format, object[] args)
		{
			string message = format ?? "null";
			if (args != null && args.Length > 0)
			{
				try
				{
					message = string.Format(message, args);
				}
				catch (FormatException)
				{
					message += " " + string.Join(", ", args);
				}
			}
			string prefix = "[" + level + "] ";
			if (context != null)
			{
				prefix += "[" + context.name + "] ";
			}
			return prefix + message;
		}
	}
}
