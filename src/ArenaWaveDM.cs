/*
 * Serializes an arena wave's bracket, enemy level and special-wave enemy level with Thrift as
 * field ids 1 to 3. All three are value types behind properties that set an __isset flag on
 * assignment. Read assigns through those properties, so it flags exactly the fields that arrived,
 * and Write emits exactly the flagged ones. Neither side checks values: levels pass as any 32-bit
 * integer, negatives included.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One wave of the arena: the bracket it belongs to and the level of its enemies and of its special
/// wave's enemies.
/// </summary>
[Serializable]
public class ArenaWaveDM : TAbstractBase, TBase
{
	private Bracket _bracket;
	private int _enemyLevel;
	private int _specialWaveEnemyLevel;

	/// <summary>
	/// A default struct with every flag false, so a freshly built instance writes an empty struct.
	/// </summary>
	public Isset __isset;

	public ArenaWaveDM()
	{
	}

	public Bracket bracket
	{
		get
		{
			return _bracket;
		}
		set
		{
			__isset.bracket = true;
			_bracket = value;
		}
	}

	public int enemyLevel
	{
		get
		{
			return _enemyLevel;
		}
		set
		{
			__isset.enemyLevel = true;
			_enemyLevel = value;
		}
	}

	public int specialWaveEnemyLevel
	{
		get
		{
			return _specialWaveEnemyLevel;
		}
		set
		{
			__isset.specialWaveEnemyLevel = true;
			_specialWaveEnemyLevel = value;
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
					if (field.Type == TType.I32)
					{
						// Bracket travels as its integer value. The cast keeps numbers that match
						// no Bracket member unchanged.
						bracket = (Bracket)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						enemyLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						specialWaveEnemyLevel = iprot.ReadI32();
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
		TStruct struc = new TStruct("ArenaWaveDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// An unflagged bracket is left out even though the field holds its default value. A reader
		// of this output therefore keeps whatever bracket it already had.
		if (__isset.bracket)
		{
			field.Name = "bracket";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)bracket);
			oprot.WriteFieldEnd();
		}
		if (__isset.enemyLevel)
		{
			field.Name = "enemyLevel";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(enemyLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.specialWaveEnemyLevel)
		{
			field.Name = "specialWaveEnemyLevel";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(specialWaveEnemyLevel);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool bracket;
		public bool enemyLevel;
		public bool specialWaveEnemyLevel;
	}
}
