using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Server-side migration table: what an old consumable is turned into.
/// </summary>
[Serializable]
public class MigrationConsumableDM : TAbstractBase, TBase
{
	private string _consumableId;
	private string _rewardSetId;


	public MigrationConsumableDM.Isset __isset;

	public MigrationConsumableDM()
	{
	}

	public string consumableId
	{
		get
		{
			return _consumableId;
		}
		set
		{
			__isset.consumableId = true;
			_consumableId = value;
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
						consumableId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						rewardSetId = iprot.ReadString();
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
		TStruct struc = new TStruct("MigrationConsumableDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (consumableId != null && __isset.consumableId)
		{
			field.Name = "consumableId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(consumableId);
			oprot.WriteFieldEnd();
		}
		if (rewardSetId != null && __isset.rewardSetId)
		{
			field.Name = "rewardSetId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(rewardSetId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool consumableId;
		public bool rewardSetId;
	}
}
