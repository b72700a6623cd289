/*
 * Carries fifteen shared tuning values through Thrift under IDs 1 to 15. The level caps travel as
 * I32. The curve modifiers, hit chance bounds, accuracy, disengage times and luck cap travel as
 * doubles and are narrowed to float on read. Every property setter raises its Isset flag; Read
 * routes each known field through its property and skips the rest, and Write emits flagged fields
 * in ID order. No field here is a reference type, so the flag alone decides whether a value is
 * written, and a zero read from the wire is written back as zero.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Tuning shared by every entity: the level caps, the curve modifiers that stats follow from
/// level 1 to the top level (see UserProfile.CalculateCurveValueFloat), the hit chance bounds,
/// the disengage times and the champions' luck cap.
/// </summary>
[Serializable]
public class EntitiesControlVarsDM : TAbstractBase, TBase
{
	/// <summary>
	/// The ints travel as I32 under IDs 1 to 4 and 7; the floats travel as doubles under the
	/// remaining IDs.
	/// </summary>
	private int _heroesMaxLevel;
	private int _towersMaxLevel;
	private int _towerLevelCap;
	private int _enemiesMaxLevel;
	/// <summary>
	/// Enemy curve modifiers use IDs 5 and 6; the matching spawn pair sits at IDs 8 and 9.
	/// </summary>
	private float _enemiesHpCurveMod;
	private float _enemiesDamageCurveMod;
	private int _spawnsMaxLevel;
	private float _spawnsHpCurveMod;
	private float _spawnsDamageCurveMod;
	/// <summary>
	/// Hit chance bounds and default accuracy use IDs 10 to 12 and are stored exactly as read,
	/// without clamping.
	/// </summary>
	private float _minHitChance;
	private float _maxHitChance;
	private float _defaultAccuracy;
	/// <summary>
	/// Disengage times for heroes and spawns use IDs 13 and 14 and are held as floats after
	/// narrowing from double.
	/// </summary>
	private float _heroDisengageTime;
	private float _spawnDisengageTime;
	/// <summary>
	/// Field 15, the highest ID this struct reads or writes.
	/// </summary>
	private float _championsBaseMaxLuck;

	/// <summary>
	/// Fifteen flags, one per field, in the same order as the field IDs. A field that is never
	/// assigned keeps its flag false and is absent from Write's output.
	/// </summary>
	public Isset __isset;

	/// <summary>
	/// All values start at zero and all flags at false, so an object written before any assignment
	/// holds only the stop marker.
	/// </summary>
	public EntitiesControlVarsDM()
	{
	}

	public int heroesMaxLevel
	{
		get
		{
			return _heroesMaxLevel;
		}
		set
		{
			__isset.heroesMaxLevel = true;
			_heroesMaxLevel = value;
		}
	}

	public int towersMaxLevel
	{
		get
		{
			return _towersMaxLevel;
		}
		set
		{
			__isset.towersMaxLevel = true;
			_towersMaxLevel = value;
		}
	}

	public int towerLevelCap
	{
		get
		{
			return _towerLevelCap;
		}
		set
		{
			__isset.towerLevelCap = true;
			_towerLevelCap = value;
		}
	}

	public int enemiesMaxLevel
	{
		get
		{
			return _enemiesMaxLevel;
		}
		set
		{
			__isset.enemiesMaxLevel = true;
			_enemiesMaxLevel = value;
		}
	}

	public float enemiesHpCurveMod
	{
		get
		{
			return _enemiesHpCurveMod;
		}
		set
		{
			__isset.enemiesHpCurveMod = true;
			_enemiesHpCurveMod = value;
		}
	}

	public float enemiesDamageCurveMod
	{
		get
		{
			return _enemiesDamageCurveMod;
		}
		set
		{
			__isset.enemiesDamageCurveMod = true;
			_enemiesDamageCurveMod = value;
		}
	}

	public int spawnsMaxLevel
	{
		get
		{
			return _spawnsMaxLevel;
		}
		set
		{
			__isset.spawnsMaxLevel = true;
			_spawnsMaxLevel = value;
		}
	}

	public float spawnsHpCurveMod
	{
		get
		{
			return _spawnsHpCurveMod;
		}
		set
		{
			__isset.spawnsHpCurveMod = true;
			_spawnsHpCurveMod = value;
		}
	}

	public float spawnsDamageCurveMod
	{
		get
		{
			return _spawnsDamageCurveMod;
		}
		set
		{
			__isset.spawnsDamageCurveMod = true;
			_spawnsDamageCurveMod = value;
		}
	}

	public float minHitChance
	{
		get
		{
			return _minHitChance;
		}
		set
		{
			__isset.minHitChance = true;
			_minHitChance = value;
		}
	}

	public float maxHitChance
	{
		get
		{
			return _maxHitChance;
		}
		set
		{
			__isset.maxHitChance = true;
			_maxHitChance = value;
		}
	}

	public float defaultAccuracy
	{
		get
		{
			return _defaultAccuracy;
		}
		set
		{
			__isset.defaultAccuracy = true;
			_defaultAccuracy = value;
		}
	}

	public float heroDisengageTime
	{
		get
		{
			return _heroDisengageTime;
		}
		set
		{
			__isset.heroDisengageTime = true;
			_heroDisengageTime = value;
		}
	}

	public float spawnDisengageTime
	{
		get
		{
			return _spawnDisengageTime;
		}
		set
		{
			__isset.spawnDisengageTime = true;
			_spawnDisengageTime = value;
		}
	}

	public float championsBaseMaxLuck
	{
		get
		{
			return _championsBaseMaxLuck;
		}
		set
		{
			__isset.championsBaseMaxLuck = true;
			_championsBaseMaxLuck = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Reads until the stop marker. Fields may arrive in any order because each is dispatched
		// by ID, and a repeated ID simply overwrites the earlier value.
		while (true)
		{
			// ReadFieldBegin returns the next field's type and ID; a Stop type marks the end of
			// the struct.
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					// An ID carrying the wrong wire type is skipped instead of read, leaving
					// heroesMaxLevel at its prior value and its flag unchanged.
					if (field.Type == TType.I32)
					{
						heroesMaxLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						// towersMaxLevel and towerLevelCap are two separate fields, IDs 2 and 3,
						// and each is read on its own.
						towersMaxLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						towerLevelCap = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						enemiesMaxLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Double)
					{
						// The double on the wire is narrowed to float, so a modifier such as 0.1
						// is kept as the nearest float, about 0.100000001.
						enemiesHpCurveMod = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Double)
					{
						enemiesDamageCurveMod = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						// spawnsMaxLevel is ID 7, placed between the enemy and spawn curve
						// modifiers rather than beside the other level caps.
						spawnsMaxLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.Double)
					{
						spawnsHpCurveMod = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.Double)
					{
						spawnsDamageCurveMod = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.Double)
					{
						minHitChance = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.Double)
					{
						maxHitChance = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.Double)
					{
						defaultAccuracy = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.Double)
					{
						heroDisengageTime = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 14:
					if (field.Type == TType.Double)
					{
						spawnDisengageTime = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 15:
					if (field.Type == TType.Double)
					{
						// Field 15 comes last. A stream that ends before it leaves
						// championsBaseMaxLuck at zero and unflagged.
						championsBaseMaxLuck = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Any ID outside 1 to 15 is skipped whole, so unknown fields never break the read.
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Writes only flagged fields, so an object read from a stream that lacks some fields writes a
	/// stream that lacks the same ones.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("EntitiesControlVarsDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every field; its name, type and ID are overwritten before each
		// WriteFieldBegin.
		TField field = new TField();
		// Fields go out in ID order, each guarded only by its flag, since none of them can be
		// null.
		if (__isset.heroesMaxLevel)
		{
			field.Name = "heroesMaxLevel";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(heroesMaxLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.towersMaxLevel)
		{
			field.Name = "towersMaxLevel";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(towersMaxLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.towerLevelCap)
		{
			field.Name = "towerLevelCap";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(towerLevelCap);
			oprot.WriteFieldEnd();
		}
		if (__isset.enemiesMaxLevel)
		{
			field.Name = "enemiesMaxLevel";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(enemiesMaxLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.enemiesHpCurveMod)
		{
			field.Name = "enemiesHpCurveMod";
			field.Type = TType.Double;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			// Widened to double for the wire. The widening is exact, so a value read earlier goes
			// back out in its float-rounded form, for example 0.1 as 0.100000001.
			oprot.WriteDouble(enemiesHpCurveMod);
			oprot.WriteFieldEnd();
		}
		if (__isset.enemiesDamageCurveMod)
		{
			field.Name = "enemiesDamageCurveMod";
			field.Type = TType.Double;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(enemiesDamageCurveMod);
			oprot.WriteFieldEnd();
		}
		if (__isset.spawnsMaxLevel)
		{
			field.Name = "spawnsMaxLevel";
			field.Type = TType.I32;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(spawnsMaxLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.spawnsHpCurveMod)
		{
			field.Name = "spawnsHpCurveMod";
			field.Type = TType.Double;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(spawnsHpCurveMod);
			oprot.WriteFieldEnd();
		}
		if (__isset.spawnsDamageCurveMod)
		{
			field.Name = "spawnsDamageCurveMod";
			field.Type = TType.Double;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(spawnsDamageCurveMod);
			oprot.WriteFieldEnd();
		}
		if (__isset.minHitChance)
		{
			field.Name = "minHitChance";
			field.Type = TType.Double;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(minHitChance);
			oprot.WriteFieldEnd();
		}
		if (__isset.maxHitChance)
		{
			field.Name = "maxHitChance";
			field.Type = TType.Double;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(maxHitChance);
			oprot.WriteFieldEnd();
		}
		if (__isset.defaultAccuracy)
		{
			field.Name = "defaultAccuracy";
			field.Type = TType.Double;
			field.ID = 12;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(defaultAccuracy);
			oprot.WriteFieldEnd();
		}
		if (__isset.heroDisengageTime)
		{
			field.Name = "heroDisengageTime";
			field.Type = TType.Double;
			field.ID = 13;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(heroDisengageTime);
			oprot.WriteFieldEnd();
		}
		if (__isset.spawnDisengageTime)
		{
			field.Name = "spawnDisengageTime";
			field.Type = TType.Double;
			field.ID = 14;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(spawnDisengageTime);
			oprot.WriteFieldEnd();
		}
		if (__isset.championsBaseMaxLuck)
		{
			field.Name = "championsBaseMaxLuck";
			field.Type = TType.Double;
			field.ID = 15;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(championsBaseMaxLuck);
			oprot.WriteFieldEnd();
		}
		// The stop marker ends the struct; Read's loop exits when it meets it.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Marked Serializable like the class, so the flags travel with the object when it is
	/// serialized.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool heroesMaxLevel;
		public bool towersMaxLevel;
		public bool towerLevelCap;
		public bool enemiesMaxLevel;
		public bool enemiesHpCurveMod;
		public bool enemiesDamageCurveMod;
		public bool spawnsMaxLevel;
		public bool spawnsHpCurveMod;
		public bool spawnsDamageCurveMod;
		public bool minHitChance;
		public bool maxHitChance;
		public bool defaultAccuracy;
		public bool heroDisengageTime;
		public bool spawnDisengageTime;
		public bool championsBaseMaxLuck;
	}
}
