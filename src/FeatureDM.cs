using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A feature switch: the feature it turns on, the lowest client version that may use it and the stores
/// (platforms) where it is on. ClientDataModel.FeaturesPostProcess decides from these which features this
/// client has.
/// </summary>
[Serializable]
public class FeatureDM : TAbstractBase, TBase
{
	private string _id;
	private string _minimumBinaryVersion;

	public FeatureType featureType;
	public bool enablediOS;
	public bool enabledAndroid;
	public bool enabledAmazon;

	public FeatureDM.Isset __isset;

	public FeatureDM()
	{
	}

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			__isset.id = true;
			_id = value;
		}
	}

	public string minimumBinaryVersion
	{
		get
		{
			return _minimumBinaryVersion;
		}
		set
		{
			__isset.minimumBinaryVersion = true;
			_minimumBinaryVersion = value;
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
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
					if (field.Type == TType.String)
					{
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						featureType = (FeatureType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						minimumBinaryVersion = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Bool)
					{
						enablediOS = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Bool)
					{
						enabledAndroid = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Bool)
					{
						enabledAmazon = iprot.ReadBool();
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

	/// <summary>
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("FeatureDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		field.Name = "featureType";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)featureType);
		oprot.WriteFieldEnd();
		if (minimumBinaryVersion != null && __isset.minimumBinaryVersion)
		{
			field.Name = "minimumBinaryVersion";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(minimumBinaryVersion);
			oprot.WriteFieldEnd();
		}
		field.Name = "enablediOS";
		field.Type = TType.Bool;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(enablediOS);
		oprot.WriteFieldEnd();
		field.Name = "enabledAndroid";
		field.Type = TType.Bool;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(enabledAndroid);
		oprot.WriteFieldEnd();
		field.Name = "enabledAmazon";
		field.Type = TType.Bool;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(enabledAmazon);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool minimumBinaryVersion;
	}
}
