using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A hero of the old hero model: its side, attack type and the assets of its portrait and meta-game model.
/// </summary>
[Serializable]
public class HeroDM : TAbstractBase, TBase
{
	private string _id;
	private string _portraitAssetName;
	private string _metaGameAsset;
	private string _croppedMetaGameAsset;

	public ForceSide forceSide;
	public AttackType attackType;
	public int metaGameBundleId;

	public HeroDM.Isset __isset;

	public HeroDM()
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

	public string portraitAssetName
	{
		get
		{
			return _portraitAssetName;
		}
		set
		{
			__isset.portraitAssetName = true;
			_portraitAssetName = value;
		}
	}

	public string metaGameAsset
	{
		get
		{
			return _metaGameAsset;
		}
		set
		{
			__isset.metaGameAsset = true;
			_metaGameAsset = value;
		}
	}

	public string croppedMetaGameAsset
	{
		get
		{
			return _croppedMetaGameAsset;
		}
		set
		{
			__isset.croppedMetaGameAsset = true;
			_croppedMetaGameAsset = value;
		}
	}

	public string name
	{
		get
		{
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string attackDescription
	{
		get
		{
			return AppLocalization.instance.Get(id + "_attackDescription");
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
						forceSide = (ForceSide)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						attackType = (AttackType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						portraitAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						metaGameAsset = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.String)
					{
						croppedMetaGameAsset = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						metaGameBundleId = iprot.ReadI32();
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
		TStruct struc = new TStruct("HeroDM");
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
		field.Name = "forceSide";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)forceSide);
		oprot.WriteFieldEnd();
		field.Name = "attackType";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)attackType);
		oprot.WriteFieldEnd();
		if (portraitAssetName != null && __isset.portraitAssetName)
		{
			field.Name = "portraitAssetName";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(portraitAssetName);
			oprot.WriteFieldEnd();
		}
		if (metaGameAsset != null && __isset.metaGameAsset)
		{
			field.Name = "metaGameAsset";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(metaGameAsset);
			oprot.WriteFieldEnd();
		}
		if (croppedMetaGameAsset != null && __isset.croppedMetaGameAsset)
		{
			field.Name = "croppedMetaGameAsset";
			field.Type = TType.String;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(croppedMetaGameAsset);
			oprot.WriteFieldEnd();
		}
		field.Name = "metaGameBundleId";
		field.Type = TType.I32;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(metaGameBundleId);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool portraitAssetName;
		public bool metaGameAsset;
		public bool croppedMetaGameAsset;
	}
}
