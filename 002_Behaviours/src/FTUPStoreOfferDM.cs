using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// An offer of the first-time-purchase popup: bought with hard currency, shown in sortIndex order.
/// </summary>
[Serializable]
public class FTUPStoreOfferDM : TAbstractBase, TBase
{
	private string _id;
	private string _rewardSetId;
	private string _assetName;

	public int sortIndex;
	public int hardCurrencyCost;
	public int bundleId;

	public FTUPStoreOfferDM.Isset __isset;

	public FTUPStoreOfferDM()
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

	public string rewardSetId
	{
		get
		{
			return _rewardSetId;
		}
		set
		{
			__isset.rewardSetId = true;
			_rewardSetId = value;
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

	public string name
	{
		get
		{
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(id + "_description");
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
						sortIndex = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						hardCurrencyCost = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						rewardSetId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						bundleId = iprot.ReadI32();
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
		TStruct struc = new TStruct("FTUPStoreOfferDM");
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
		field.Name = "sortIndex";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(sortIndex);
		oprot.WriteFieldEnd();
		field.Name = "hardCurrencyCost";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(hardCurrencyCost);
		oprot.WriteFieldEnd();
		if (rewardSetId != null && __isset.rewardSetId)
		{
			field.Name = "rewardSetId";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(rewardSetId);
			oprot.WriteFieldEnd();
		}
		if (assetName != null && __isset.assetName)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool rewardSetId;
		public bool assetName;
	}
}
