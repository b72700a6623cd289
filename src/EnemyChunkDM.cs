/*
 * Carries one enemy chunk's four fields through Thrift. Read loops over incoming fields by ID and
 * routes each one through its property, which raises the matching Isset flag; it skips any ID it
 * doesn't know and any field whose wire type doesn't match. Write then emits only the flagged
 * fields, in ID order. The flags, not the values, decide what is written, so an enemyAmount of 0
 * that was read is still written back.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A run of enemyAmount enemies of one type in an enemy group, deltaEnemyLevel levels above the
/// wave's level. An enemy with a retreatTimer leaves the map when it runs out.
/// </summary>
[Serializable]
public class EnemyChunkDM : TAbstractBase, TBase
{
	private string _enemyId;
	private int _deltaEnemyLevel;
	private int _enemyAmount;
	private float _retreatTimer;

	public Isset __isset;

	public EnemyChunkDM()
	{
	}

	public string enemyId
	{
		get
		{
			return _enemyId;
		}
		set
		{
			__isset.enemyId = true;
			_enemyId = value;
		}
	}

	public int deltaEnemyLevel
	{
		get
		{
			return _deltaEnemyLevel;
		}
		set
		{
			__isset.deltaEnemyLevel = true;
			_deltaEnemyLevel = value;
		}
	}

	public int enemyAmount
	{
		get
		{
			return _enemyAmount;
		}
		set
		{
			__isset.enemyAmount = true;
			_enemyAmount = value;
		}
	}

	public float retreatTimer
	{
		get
		{
			return _retreatTimer;
		}
		set
		{
			__isset.retreatTimer = true;
			_retreatTimer = value;
		}
	}

	/// <summary>
	/// Sets three of the four fields. retreatTimer stays unflagged, so Write leaves out field 4,
	/// and a reader of that output keeps its default of 0.
	/// </summary>
	public EnemyChunkDM(string enemyId, int deltaEnemyLevel, int enemyAmount) : this()
	{
		this.enemyId = enemyId;
		this.deltaEnemyLevel = deltaEnemyLevel;
		this.enemyAmount = enemyAmount;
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
						enemyId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						deltaEnemyLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						enemyAmount = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Double)
					{
						// Field 4 travels as a double and is narrowed to float here.
						retreatTimer = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Fields this struct doesn't define are skipped whole, which keeps the stream
				// aligned for the next ReadFieldBegin.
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
		TStruct struc = new TStruct("EnemyChunkDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// A string is written only when it is both flagged and non-null. Assigning null through
		// the property therefore drops field 1 from the output, even though its flag is set.
		if (enemyId != null && __isset.enemyId)
		{
			field.Name = "enemyId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(enemyId);
			oprot.WriteFieldEnd();
		}
		if (__isset.deltaEnemyLevel)
		{
			field.Name = "deltaEnemyLevel";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(deltaEnemyLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.enemyAmount)
		{
			field.Name = "enemyAmount";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(enemyAmount);
			oprot.WriteFieldEnd();
		}
		if (__isset.retreatTimer)
		{
			field.Name = "retreatTimer";
			field.Type = TType.Double;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(retreatTimer);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool enemyId;
		public bool deltaEnemyLevel;
		public bool enemyAmount;
		public bool retreatTimer;
	}
}
