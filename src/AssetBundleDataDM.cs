/*
 * Serializes a bundle id (field 1) and an asset name (field 2) with Thrift. Both go through
 * properties that set a flag in __isset, and Read uses them too, so a round trip writes back just
 * the fields that were received. Write needs the flag for the integer, and both the flag and a
 * non-null value for the name.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// An asset inside a bundle, such as one page of a tutorial.
/// </summary>
[Serializable]
public class AssetBundleDataDM : TAbstractBase, TBase
{
	private int _bundleId;
	private string _assetName;

	public Isset __isset;

	public AssetBundleDataDM()
	{
	}

	public int bundleId
	{
		get
		{
			return _bundleId;
		}
		set
		{
			__isset.bundleId = true;
			_bundleId = value;
		}
	}

	public string assetName
	{
		get
		{
			return _assetName;
		}
		set
		{
			__isset.assetName = true;
			_assetName = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.I32)
					{
						// A field that arrives twice in one stream is read both times, and the
						// later value wins.
						bundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("AssetBundleDataDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Without the flag, a bundle id of 0 could not be told apart from one never given.
		if (__isset.bundleId)
		{
			field.Name = "bundleId";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(bundleId);
			oprot.WriteFieldEnd();
		}
		if (assetName != null && __isset.assetName)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool bundleId;
		public bool assetName;
	}
}
