/*
 * Wraps a single mission id as Thrift field 1. The setter flags it in __isset, and Write sends it
 * only when it is flagged and non-null, so an empty request is a struct with no fields.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Buys a revive in a lost mission.
/// </summary>
[Serializable]
public class MissionReviveRequest : TAbstractBase, TBase
{
	private string _missionId;

	public Isset __isset;

	public MissionReviveRequest()
	{
	}

	public string missionId
	{
		get
		{
			return this._missionId;
		}
		set
		{
			this.__isset.missionId = true;
			this._missionId = value;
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
					if (field.Type == TType.String)
					{
						// Reading through the property sets the flag, so a decoded request writes
						// the id back out.
						this.missionId = iprot.ReadString();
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
		TStruct struc = new TStruct("MissionReviveRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// A null id that was assigned still sets the flag, so this null check is what leaves the
		// field out.
		if (this.missionId != null && this.__isset.missionId)
		{
			field.Name = "missionId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.missionId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool missionId;
	}
}
