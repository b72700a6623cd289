using System;
using System.IO;
using Thrift.Protocol;

/// <summary>
/// Base of the classes that keep the game's data in local files: reads and writes Thrift binary
/// files, and reports what went wrong as an Error instead of throwing.
/// </summary>
public class AccessBase
{
	/// <summary>
	/// What went wrong with a local file, and a text for the log.
	/// </summary>
	public class Error
	{
		public enum Code
		{
			/// <summary>
			/// The file is not there.
			/// </summary>
			NotFound,
			/// <summary>
			/// The local copy is missing or older than the one the app ships: it has to be unbundled again.
			/// </summary>
			OldVersion,
			/// <summary>
			/// The file could not be read, or its contents could not be deserialized or set up.
			/// </summary>
			Read,
			/// <summary>
			/// The file could not be written.
			/// </summary>
			Write
		}

		public Code code;
		public string description;

		public Error(Code code, string description)
		{
			this.code = code;
			this.description = description;
		}

		public override string ToString()
		{
			return code + ": " + description;
		}
	}

	/// <summary>
	/// Reads a Thrift binary file into a new T.
	/// </summary>
	protected static Error ReadThrift<T>(string path, out T value) where T : TBase, new()
	{
		value = default(T);
		if (!File.Exists(path))
		{
			return new Error(Error.Code.NotFound, "Missing file: " + path);
		}
		try
		{
			value = ThriftUtility.DeserializeBinary<T>(File.ReadAllBytes(path));
		}
		catch (Exception e)
		{
			return new Error(Error.Code.Read, "Cannot read " + path + ": " + e.Message);
		}
		return null;
	}

	/// <summary>
	/// Writes bytes to a file, creating its folder; the bytes go to a temporary file first, so a
	/// failed write leaves the old file whole.
	/// </summary>
	protected static Error WriteBytes(string path, byte[] bytes)
	{
		try
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			string temporary = path + ".tmp";
			File.WriteAllBytes(temporary, bytes);
			File.Move(temporary, path, true);
		}
		catch (Exception e)
		{
			return new Error(Error.Code.Write, "Cannot write " + path + ": " + e.Message);
		}
		return null;
	}

	/// <summary>
	/// Deletes a file if it is there; a file that cannot be deleted is only logged.
	/// </summary>
	protected static void Delete(string path)
	{
		try
		{
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}
		catch (Exception e)
		{
			Log.Warning("Cannot delete {0}: {1}", path, e.Message);
		}
	}
}
