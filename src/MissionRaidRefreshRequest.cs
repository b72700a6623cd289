/*
 * Carries a mission id and a difficulty as a Thrift struct with field ids 1 and 2. Each property
 * setter marks its flag in __isset, and Write emits only flagged fields, so a request sends just
 * what the caller assigned. Read assigns through the same setters, so a decoded request that is
 * written again reproduces the fields that arrived.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Buys back the raids of a mission for the current period.
/// </summary>
[Serializable]
public class MissionRaidRefreshRequest : TAbstractBase, TBase
{
	private string _missionId;
	private int _difficulty;

	/// <summary>
	/// One flag per property; a setter turns it on, and nothing in this class turns it off.
	/// </summary>
	public Isset __isset;

	public MissionRaidRefreshRequest()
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

	public int difficulty
	{
		get
		{
			return this._difficulty;
		}
		set
		{
			this.__isset.difficulty = true;
			this._difficulty = value;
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
						this.missionId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						this.difficulty = iprot.ReadI32();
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
		TStruct struc = new TStruct("MissionRaidRefreshRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Assigning null to missionId still sets the flag, so this null check is what keeps a null
		// from reaching WriteString; the field is then left out.
		if (this.missionId != null && this.__isset.missionId)
		{
			field.Name = "missionId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.missionId);
			oprot.WriteFieldEnd();
		}
		// An int has no null, so the flag alone decides; a difficulty never assigned is omitted
		// rather than sent as 0.
		if (this.__isset.difficulty)
		{
			field.Name = "difficulty";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.difficulty);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool missionId;
		public bool difficulty;
	}
}
