/*
 * Carries the three ids of a perk unlock request (champion instance, rarity and perk) and converts
 * them to and from a Thrift stream under IDs 1, 2 and 3. Each setter flags its field in __isset.
 * Write sends a field only when it is both flagged and non-null. Read assigns through the setters,
 * so fields present in the stream come back flagged.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Unlocks a perk of a champion's rarity.
/// </summary>
[Serializable]
public class ChampionUnlockPerkRequest : TAbstractBase, TBase
{
	private string _championInstanceId;
	private string _rarityId;
	private string _perkId;

	/// <summary>
	/// Public value-type flags. A request built by setting only some of its ids writes only those
	/// ids.
	/// </summary>
	public Isset __isset;

	public ChampionUnlockPerkRequest()
	{
	}

	public string championInstanceId
	{
		get
		{
			return this._championInstanceId;
		}
		set
		{
			this.__isset.championInstanceId = true;
			this._championInstanceId = value;
		}
	}

	public string rarityId
	{
		get
		{
			return this._rarityId;
		}
		set
		{
			this.__isset.rarityId = true;
			this._rarityId = value;
		}
	}

	public string perkId
	{
		get
		{
			return this._perkId;
		}
		set
		{
			this.__isset.perkId = true;
			this._perkId = value;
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
			// Each field is accepted only with a string wire type. Any other type, or an unknown
			// ID, is skipped, and the property keeps its prior value and flag.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						this.championInstanceId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.rarityId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						this.perkId = iprot.ReadString();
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
		TStruct struc = new TStruct("ChampionUnlockPerkRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// A flagged null id is left out, so setting an id to null removes it from the written
		// request.
		if (this.championInstanceId != null && this.__isset.championInstanceId)
		{
			field.Name = "championInstanceId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.championInstanceId);
			oprot.WriteFieldEnd();
		}
		if (this.rarityId != null && this.__isset.rarityId)
		{
			field.Name = "rarityId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.rarityId);
			oprot.WriteFieldEnd();
		}
		if (this.perkId != null && this.__isset.perkId)
		{
			field.Name = "perkId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.perkId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool championInstanceId;
		public bool rarityId;
		public bool perkId;
	}
}
