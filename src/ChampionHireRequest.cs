/*
 * Sends one champion definition id as Thrift field 1. The setter marks it in __isset, and Write
 * leaves the field out unless it is both marked and non-null, so a request with no id goes out as
 * an empty struct.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Hires a champion with its badges.
/// </summary>
[Serializable]
public class ChampionHireRequest : TAbstractBase, TBase
{
	private string _championDefId;

	public Isset __isset;

	public ChampionHireRequest()
	{
	}

	public string championDefId
	{
		get
		{
			return this._championDefId;
		}
		set
		{
			this.__isset.championDefId = true;
			this._championDefId = value;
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
					// A field 1 of another type, or any other field id, is skipped so that reading
					// stays in step with the stream.
					if (field.Type == TType.String)
					{
						this.championDefId = iprot.ReadString();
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
		TStruct struc = new TStruct("ChampionHireRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.championDefId != null && this.__isset.championDefId)
		{
			field.Name = "championDefId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.championDefId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool championDefId;
	}
}
