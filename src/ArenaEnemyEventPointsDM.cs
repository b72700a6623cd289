/*
 * Carries three arena enemy point values as a Thrift struct. Read fills it from a protocol stream
 * and Write puts it back on one. Each property setter raises the matching flag in __isset, and
 * Write sends only flagged fields, so a value never set is left out rather than sent as zero. Read
 * assigns through the same setters, so every field it accepts is also marked for the next Write.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The event points an arena enemy gives: from minEP at level 1 to maxEP at the top level, times
/// timedMultiplier when it carries a timer.
/// </summary>
[Serializable]
public class ArenaEnemyEventPointsDM : TAbstractBase, TBase
{
	/// <summary>
	/// Backing fields start at 0; only the __isset flags tell an explicit 0 from a value that was
	/// never set.
	/// </summary>
	private int _minEP;
	private int _maxEP;
	private float _timedMultiplier;

	/// <summary>
	/// Public, so callers can clear a flag directly. Read never clears flags, so reading into a
	/// reused instance keeps old values for fields the new stream omits.
	/// </summary>
	public Isset __isset;

	public ArenaEnemyEventPointsDM()
	{
	}

	public int minEP
	{
		get
		{
			return _minEP;
		}
		set
		{
			__isset.minEP = true;
			_minEP = value;
		}
	}

	public int maxEP
	{
		get
		{
			return _maxEP;
		}
		set
		{
			__isset.maxEP = true;
			_maxEP = value;
		}
	}

	public float timedMultiplier
	{
		get
		{
			return _timedMultiplier;
		}
		set
		{
			__isset.timedMultiplier = true;
			_timedMultiplier = value;
		}
	}

	/// <summary>
	/// Loops until the Stop marker and matches each field by ID and expected wire type. A known ID
	/// with the wrong type, or an unknown ID, is skipped whole, so the next field header is still
	/// read from the right position.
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
					if (field.Type == TType.I32)
					{
						minEP = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						maxEP = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					// The wire type is double and the cast to float drops precision. For example,
					// 1.1 read here is written back as about 1.1000000238.
					if (field.Type == TType.Double)
					{
						timedMultiplier = (float)iprot.ReadDouble();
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
	/// Flagged fields go out in ID order 1 to 3, followed by the Stop marker that ends the reader's
	/// loop.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("ArenaEnemyEventPointsDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (__isset.minEP)
		{
			field.Name = "minEP";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(minEP);
			oprot.WriteFieldEnd();
		}
		if (__isset.maxEP)
		{
			field.Name = "maxEP";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(maxEP);
			oprot.WriteFieldEnd();
		}
		if (__isset.timedMultiplier)
		{
			field.Name = "timedMultiplier";
			field.Type = TType.Double;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(timedMultiplier);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool minEP;
		public bool maxEP;
		public bool timedMultiplier;
	}
}
