using System;
using System.IO;

/// <summary>
/// The data model on disk. The app ships it in StreamingAssets: datamodel.bytes holds the Thrift
/// binary of the ClientDataModel, datamodel.config the Thrift binary of its ConnectDataModel
/// (version, hash, asset URL). The game reads the copy in persistentDataPath (the "dynamic" one):
/// it is unbundled from StreamingAssets when missing or older than the shipped one, and replaced
/// when the server hands a newer data model.
/// </summary>
public class DataModelFile : AccessBase
{
	public const string DataModelFileName = "datamodel.bytes";
	public const string ConfigFileName = "datamodel.config";

	static DataModelFile _instance;

	public static DataModelFile instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DataModelFile();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The config read last by ReadThriftDMConfig or written by WriteDynamic.
	/// </summary>
	ConnectDataModel lastReadConfig;

	// The paths InitializationManager caches, since this runs on the WorkQueue.
	static string BundledPath(string fileName)
	{
		return Path.Combine(InitializationManager.streamingAssetsPath, fileName);
	}

	static string DynamicPath(string fileName)
	{
		return Path.Combine(InitializationManager.persistentDataPath, fileName);
	}

	/// <summary>
	/// Reads the config of the dynamic data model. OldVersion when the dynamic copy is missing or
	/// older than the shipped one, so the caller unbundles it again.
	/// </summary>
	public Error ReadThriftDMConfig(out ConnectDataModel config)
	{
		config = null;
		ConnectDataModel bundled;
		Error bundledError = ReadThrift(BundledPath(ConfigFileName), out bundled);

		ConnectDataModel dynamic;
		Error error = ReadThrift(DynamicPath(ConfigFileName), out dynamic);
		if (error == null && !File.Exists(DynamicPath(DataModelFileName)))
		{
			error = new Error(Error.Code.NotFound, "Missing file: " + DynamicPath(DataModelFileName));
		}
		if (error != null)
		{
			if (error.code == Error.Code.NotFound && bundledError == null)
			{
				return new Error(Error.Code.OldVersion, "No unbundled data model yet");
			}
			return error;
		}
		if (bundledError == null && bundled.version > dynamic.version)
		{
			return new Error(Error.Code.OldVersion, string.Format("Data model version {0} is older than the shipped {1}", dynamic.version, bundled.version));
		}

		lastReadConfig = dynamic;
		config = dynamic;
		return null;
	}

	/// <summary>
	/// True when the app ships a data model and the dynamic copy is missing or older.
	/// </summary>
	public bool UnbundleNeeded()
	{
		ConnectDataModel bundled;
		if (ReadThrift(BundledPath(ConfigFileName), out bundled) != null)
		{
			return false;
		}
		ConnectDataModel dynamic;
		if (ReadThrift(DynamicPath(ConfigFileName), out dynamic) != null || !File.Exists(DynamicPath(DataModelFileName)))
		{
			return true;
		}
		return dynamic.version < bundled.version;
	}

	/// <summary>
	/// Copies the shipped data model to persistentDataPath on the WorkQueue (through file:// URLs),
	/// the config last, so that a copy cut short is never taken for a whole one. cb gets null or
	/// the error, on the worker thread.
	/// </summary>
	public void UnbundleDynamic(Action<string> cb)
	{
		WorkQueue.Do(delegate
		{
			string error = null;
			try
			{
				Directory.CreateDirectory(InitializationManager.persistentDataPath);
				Delete(DynamicPath(ConfigFileName));
				error = UnbundleUtility.UnbundleBlocking(new Uri(BundledPath(DataModelFileName)).AbsoluteUri, DynamicPath(DataModelFileName));
				if (error == null)
				{
					error = UnbundleUtility.UnbundleBlocking(new Uri(BundledPath(ConfigFileName)).AbsoluteUri, DynamicPath(ConfigFileName));
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			cb(error);
		});
	}

	/// <summary>
	/// Deletes the dynamic data model and its config.
	/// </summary>
	public void DiscardDynamic()
	{
		Delete(DynamicPath(ConfigFileName));
		Delete(DynamicPath(DataModelFileName));
		lastReadConfig = null;
	}

	/// <summary>
	/// Stores a data model handed by the server as the dynamic one; the config is written last.
	/// </summary>
	public Error WriteDynamic(byte[] dataModel, ConnectDataModel config)
	{
		Delete(DynamicPath(ConfigFileName));
		Error error = WriteBytes(DynamicPath(DataModelFileName), dataModel);
		if (error == null)
		{
			error = WriteBytes(DynamicPath(ConfigFileName), ThriftUtility.SerializeBinary(config));
		}
		if (error == null)
		{
			lastReadConfig = config;
		}
		return error;
	}

	/// <summary>
	/// Reads the dynamic data model, makes it ClientDataModel.current and post-processes it (which
	/// also links the loaded profile to it).
	/// </summary>
	public Error SetLastReadThriftDM()
	{
		ClientDataModel dataModel;
		Error error = ReadThrift(DynamicPath(DataModelFileName), out dataModel);
		if (error != null)
		{
			return error;
		}
		try
		{
			ClientDataModel.SetCurrent(dataModel);
			dataModel.PostProcess();
		}
		catch (Exception e)
		{
			return new Error(Error.Code.Read, "Cannot set up the data model" + (lastReadConfig != null ? " version " + lastReadConfig.version : string.Empty) + ": " + e);
		}
		return null;
	}
}
