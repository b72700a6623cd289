// Stand-in for the game's server: the data model it hands to the client and reads prices from.
using System;
using System.IO;

/// <summary>
/// The data model the server hands (datamodel.bytes) and its config (datamodel.config, a
/// ConnectDataModel), read once from a folder. The data model is also read as a ClientDataModel, not
/// post-processed, for the few prices the server needs; without the files the server hands no data
/// model and charges nothing.
/// </summary>
public class DataModelSource
{
	public readonly byte[] bytes;
	public readonly ConnectDataModel config;
	public readonly ClientDataModel model;

	public DataModelSource(string folder)
	{
		string bytesPath = Path.Combine(folder, DataModelFile.DataModelFileName);
		string configPath = Path.Combine(folder, DataModelFile.ConfigFileName);
		if (!File.Exists(bytesPath) || !File.Exists(configPath))
		{
			Console.WriteLine("GameServer: no data model in " + folder);
			return;
		}
		try
		{
			bytes = File.ReadAllBytes(bytesPath);
			config = ThriftUtility.DeserializeBinary<ConnectDataModel>(File.ReadAllBytes(configPath));
			model = ThriftUtility.DeserializeBinary<ClientDataModel>(bytes);
		}
		catch (Exception e)
		{
			Console.WriteLine("GameServer: cannot read the data model in " + folder + ": " + e.Message);
		}
	}
}
