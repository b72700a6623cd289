using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Server-side migration table: the compensation for the relics of a world.
/// </summary>
[Serializable]
public class MigrationWorldRelicCompensationDM : TAbstractBase, TBase
{
	private string _worldId;
	private string _rewardSetId;


	public MigrationWorldRelicCompensationDM.Isset __isset;

	public MigrationWorldRelicCompensationDM()
	{
	}

	public string worldId
	{
		get
		{
			return _worldId;
		}
		set
		{
			__isset.worldId = true;
			_worldId = value;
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
						worldId = iprot.ReadString();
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
		TStruct struc = new TStruct("MigrationWorldRelicCompensationDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (worldId != null && __isset.worldId)
		{
			field.Name = "worldId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(worldId);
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
		public bool worldId;
		public bool rewardSetId;
	}
}
