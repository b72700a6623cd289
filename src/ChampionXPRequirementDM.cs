/*
 * Holds two optional level-table integers and converts them to and from a Thrift stream as fields
 * 1 and 2. Setters flag presence in __isset, Read assigns through them, and Write emits only
 * flagged fields.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One row of the champion level table, keyed by level ("1" to "n"). cumulativeXP is the total
/// experience at which the level starts; deltaXP is the experience the level spans up to the next one.
/// </summary>
[Serializable]
public class ChampionXPRequirementDM : TAbstractBase, TBase
{
	private int _cumulativeXP;
	private int _deltaXP;

	/// <summary>
	/// Public value-type flags. A row with only cumulativeXP set writes only field 1.
	/// </summary>
	public Isset __isset;

	public ChampionXPRequirementDM()
	{
	}

	public int cumulativeXP
	{
		get
		{
			return _cumulativeXP;
		}
		set
		{
			__isset.cumulativeXP = true;
			_cumulativeXP = value;
		}
	}

	public int deltaXP
	{
		get
		{
			return _deltaXP;
		}
		set
		{
			__isset.deltaXP = true;
			_deltaXP = value;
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
			// Fields are matched by both ID and wire type. A mismatch, or an ID other than 1 or 2,
			// is skipped without error.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.I32)
					{
						cumulativeXP = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						deltaXP = iprot.ReadI32();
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
		TStruct struc = new TStruct("ChampionXPRequirementDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Once flagged, zero is written like any other value, so a reader can tell a zero from a
		// missing field.
		if (__isset.cumulativeXP)
		{
			field.Name = "cumulativeXP";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(cumulativeXP);
			oprot.WriteFieldEnd();
		}
		if (__isset.deltaXP)
		{
			field.Name = "deltaXP";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(deltaXP);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool cumulativeXP;
		public bool deltaXP;
	}
}
