/*
 * Holds one luck tier as three optional values and converts it to and from a Thrift stream. Each
 * property setter marks its flag in __isset. Read assigns through those setters, so a field counts
 * as set only when it was assigned or arrived on the wire, and Write emits exactly the flagged
 * fields.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One luck tier: a champion whose luck is at least minLuck can raise it by luckIncrease for cost
/// badges.
/// </summary>
[Serializable]
public class ChampionLuckIncreaseDM : TAbstractBase, TBase
{
	private float _minLuck;
	private float _luckIncrease;
	private int _cost;

	/// <summary>
	/// Presence flags, one per field. A new instance has all of them false, so Write on it emits
	/// only the stop marker.
	/// </summary>
	public Isset __isset;

	public ChampionLuckIncreaseDM()
	{
	}

	public float minLuck
	{
		get
		{
			return _minLuck;
		}
		set
		{
			__isset.minLuck = true;
			_minLuck = value;
		}
	}

	public float luckIncrease
	{
		get
		{
			return _luckIncrease;
		}
		set
		{
			__isset.luckIncrease = true;
			_luckIncrease = value;
		}
	}

	public int cost
	{
		get
		{
			return _cost;
		}
		set
		{
			__isset.cost = true;
			_cost = value;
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
					if (field.Type == TType.Double)
					{
						// The wire carries a double, which is narrowed to float here and widened
						// back to double by Write.
						minLuck = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.Double)
					{
						luckIncrease = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						cost = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default:
					// Unknown field IDs are skipped rather than rejected, so streams with extra
					// fields still read.
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("ChampionLuckIncreaseDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Once flagged, the value is written even when it is zero.
		if (__isset.minLuck)
		{
			field.Name = "minLuck";
			field.Type = TType.Double;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(minLuck);
			oprot.WriteFieldEnd();
		}
		if (__isset.luckIncrease)
		{
			field.Name = "luckIncrease";
			field.Type = TType.Double;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(luckIncrease);
			oprot.WriteFieldEnd();
		}
		if (__isset.cost)
		{
			field.Name = "cost";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(cost);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool minLuck;
		public bool luckIncrease;
		public bool cost;
	}
}
