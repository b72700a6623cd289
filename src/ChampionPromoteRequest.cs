/*
 * Carries the champion id of a promote request and converts it to and from a Thrift stream. The
 * setter marks __isset, Read assigns through the setter, and Write sends the id only when it is
 * both flagged and non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Promotes a champion to its next rarity.
/// </summary>
[Serializable]
public class ChampionPromoteRequest : TAbstractBase, TBase
{
	private string _championId;

	public Isset __isset;

	public ChampionPromoteRequest()
	{
	}

	public string championId
	{
		get
		{
			return this._championId;
		}
		set
		{
			this.__isset.championId = true;
			this._championId = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			// Read stops at the stop marker. A field 1 with a non-string type is skipped and
			// leaves championId unchanged.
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
						this.championId = iprot.ReadString();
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
		TStruct struc = new TStruct("ChampionPromoteRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.championId != null && this.__isset.championId)
		{
			field.Name = "championId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.championId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool championId;
	}
}
