/*
 * Serializes a report on the end of a mission as a Thrift struct with fourteen numbered fields:
 * the mission ID and result, kill records per hero and per tower class, seen and spawned enemies,
 * remaining lives, tower placements and sales, sold and upgraded spots, coins for early waves,
 * killer enemies and the difficulty. Every property setter raises its flag in __isset. Read
 * decodes each field by ID and wire type and assigns it through the setters. Write emits scalars
 * whose flag is raised, and strings or collections that are both flagged and non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Reports the end of a mission: its result and what happened in the battle.
/// </summary>
[Serializable]
public class MissionCompleteRequest : TAbstractBase, TBase
{
	private string _missionId;
	private MissionResult _result;
	/// <summary>
	/// Keyed by a string per hero; each value is a nested struct that reads and writes itself.
	/// </summary>
	private Dictionary<string, HeroKills> _heroKills;
	/// <summary>
	/// Keyed by the TowerClass enum, which travels as its I32 number.
	/// </summary>
	private Dictionary<TowerClass, TowerKills> _towerKills;
	private List<string> _seenEnemies;
	private int _lives;
	private List<TowerPlacement> _towerPlacements;
	/// <summary>
	/// Holds the same TowerPlacement records and wire element type as towerPlacements; only field
	/// ID 8 tells the two apart.
	/// </summary>
	private List<TowerPlacement> _towerSales;
	/// <summary>
	/// Maps a string key to a plain count, written as I32.
	/// </summary>
	private Dictionary<string, int> _spawnedEnemies;
	private List<string> _soldTowerSpots;
	private Dictionary<string, UpgradedTowerSpots> _upgradedTowerSpots;
	private int _coinsForEarlyWaves;
	private List<KillerEnemies> _killerEnemies;
	private int _difficulty;

	/// <summary>
	/// Flags start false in a new instance and are raised only by the setters or by direct
	/// assignment to this public struct.
	/// </summary>
	public Isset __isset;

	public MissionCompleteRequest()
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

	public MissionResult result
	{
		get
		{
			return this._result;
		}
		set
		{
			this.__isset.result = true;
			this._result = value;
		}
	}

	public Dictionary<string, HeroKills> heroKills
	{
		get
		{
			return this._heroKills;
		}
		set
		{
			this.__isset.heroKills = true;
			this._heroKills = value;
		}
	}

	public Dictionary<TowerClass, TowerKills> towerKills
	{
		get
		{
			return this._towerKills;
		}
		set
		{
			this.__isset.towerKills = true;
			this._towerKills = value;
		}
	}

	public List<string> seenEnemies
	{
		get
		{
			return this._seenEnemies;
		}
		set
		{
			this.__isset.seenEnemies = true;
			this._seenEnemies = value;
		}
	}

	public int lives
	{
		get
		{
			return this._lives;
		}
		set
		{
			this.__isset.lives = true;
			this._lives = value;
		}
	}

	public List<TowerPlacement> towerPlacements
	{
		get
		{
			return this._towerPlacements;
		}
		set
		{
			this.__isset.towerPlacements = true;
			this._towerPlacements = value;
		}
	}

	public List<TowerPlacement> towerSales
	{
		get
		{
			return this._towerSales;
		}
		set
		{
			this.__isset.towerSales = true;
			this._towerSales = value;
		}
	}

	public Dictionary<string, int> spawnedEnemies
	{
		get
		{
			return this._spawnedEnemies;
		}
		set
		{
			this.__isset.spawnedEnemies = true;
			this._spawnedEnemies = value;
		}
	}

	public List<string> soldTowerSpots
	{
		get
		{
			return this._soldTowerSpots;
		}
		set
		{
			this.__isset.soldTowerSpots = true;
			this._soldTowerSpots = value;
		}
	}

	public Dictionary<string, UpgradedTowerSpots> upgradedTowerSpots
	{
		get
		{
			return this._upgradedTowerSpots;
		}
		set
		{
			this.__isset.upgradedTowerSpots = true;
			this._upgradedTowerSpots = value;
		}
	}

	public int coinsForEarlyWaves
	{
		get
		{
			return this._coinsForEarlyWaves;
		}
		set
		{
			this.__isset.coinsForEarlyWaves = true;
			this._coinsForEarlyWaves = value;
		}
	}

	public List<KillerEnemies> killerEnemies
	{
		get
		{
			return this._killerEnemies;
		}
		set
		{
			this.__isset.killerEnemies = true;
			this._killerEnemies = value;
		}
	}

	/// <summary>
	/// The difficulty the mission was played at.
	/// </summary>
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
			// Every field before the Stop marker is either decoded or skipped, so the stream stays
			// aligned for the next field.
			if (field.Type == TType.Stop)
			{
				break;
			}
			// A field missing from the stream leaves its member and flag as they were before this
			// call, so a reused instance can mix old and new data.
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
						// Any I32 is cast without a range check, so a number with no named
						// MissionResult member still lands in result.
						this.result = (MissionResult)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.Map)
					{
						Dictionary<string, HeroKills> value;
						TMap _map1 = iprot.ReadMapBegin();
						// The dictionary is presized from the count in the map header, which also
						// bounds the loop.
						value = new Dictionary<string, HeroKills>(_map1.Count);
						for (int _i2 = 0; _i2 < _map1.Count; _i2++)
						{
							string _key3;
							_key3 = iprot.ReadString();
							HeroKills _val4;
							_val4 = new HeroKills();
							_val4.Read(iprot);
							// Indexer assignment instead of Add: a key repeated in the stream
							// replaces the earlier entry rather than throwing, so keys a, b, a
							// leave two entries, with the second a value kept.
							value[_key3] = _val4;
						}
						iprot.ReadMapEnd();
						this.heroKills = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Map)
					{
						Dictionary<TowerClass, TowerKills> value;
						TMap _map5 = iprot.ReadMapBegin();
						value = new Dictionary<TowerClass, TowerKills>(_map5.Count);
						for (int _i6 = 0; _i6 < _map5.Count; _i6++)
						{
							TowerClass _key7;
							// Keys arrive as I32 and are cast to TowerClass; as with result, an
							// unnamed number is kept as it is.
							_key7 = (TowerClass)iprot.ReadI32();
							TowerKills _val8;
							_val8 = new TowerKills();
							_val8.Read(iprot);
							value[_key7] = _val8;
						}
						iprot.ReadMapEnd();
						this.towerKills = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.List)
					{
						List<string> value;
						TList _list9 = iprot.ReadListBegin();
						// Element order follows the stream, and duplicates are kept because this
						// is a list.
						value = new List<string>(_list9.Count);
						for (int _i10 = 0; _i10 < _list9.Count; _i10++)
						{
							string _elem11;
							_elem11 = iprot.ReadString();
							value.Add(_elem11);
						}
						iprot.ReadListEnd();
						this.seenEnemies = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						this.lives = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.List)
					{
						List<TowerPlacement> value;
						TList _list12 = iprot.ReadListBegin();
						value = new List<TowerPlacement>(_list12.Count);
						for (int _i13 = 0; _i13 < _list12.Count; _i13++)
						{
							TowerPlacement _elem14;
							_elem14 = new TowerPlacement();
							_elem14.Read(iprot);
							value.Add(_elem14);
						}
						iprot.ReadListEnd();
						// Assigned after ReadListEnd, so a failure part-way through leaves the
						// previous list in place.
						this.towerPlacements = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.List)
					{
						List<TowerPlacement> value;
						TList _list15 = iprot.ReadListBegin();
						value = new List<TowerPlacement>(_list15.Count);
						for (int _i16 = 0; _i16 < _list15.Count; _i16++)
						{
							TowerPlacement _elem17;
							_elem17 = new TowerPlacement();
							_elem17.Read(iprot);
							value.Add(_elem17);
						}
						iprot.ReadListEnd();
						// Same decoding as field 7 but stored as towerSales; swapping the two IDs
						// would swap placements and sales without any error.
						this.towerSales = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.Map)
					{
						Dictionary<string, int> value;
						TMap _map18 = iprot.ReadMapBegin();
						value = new Dictionary<string, int>(_map18.Count);
						for (int _i19 = 0; _i19 < _map18.Count; _i19++)
						{
							string _key20;
							_key20 = iprot.ReadString();
							int _val21;
							_val21 = iprot.ReadI32();
							// A repeated enemy key keeps the last count read.
							value[_key20] = _val21;
						}
						iprot.ReadMapEnd();
						this.spawnedEnemies = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.List)
					{
						List<string> value;
						TList _list22 = iprot.ReadListBegin();
						value = new List<string>(_list22.Count);
						for (int _i23 = 0; _i23 < _list22.Count; _i23++)
						{
							string _elem24;
							_elem24 = iprot.ReadString();
							value.Add(_elem24);
						}
						iprot.ReadListEnd();
						this.soldTowerSpots = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.Map)
					{
						Dictionary<string, UpgradedTowerSpots> value;
						TMap _map25 = iprot.ReadMapBegin();
						value = new Dictionary<string, UpgradedTowerSpots>(_map25.Count);
						for (int _i26 = 0; _i26 < _map25.Count; _i26++)
						{
							string _key27;
							_key27 = iprot.ReadString();
							UpgradedTowerSpots _val28;
							_val28 = new UpgradedTowerSpots();
							_val28.Read(iprot);
							value[_key27] = _val28;
						}
						iprot.ReadMapEnd();
						this.upgradedTowerSpots = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.I32)
					{
						this.coinsForEarlyWaves = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.List)
					{
						List<KillerEnemies> value;
						TList _list29 = iprot.ReadListBegin();
						value = new List<KillerEnemies>(_list29.Count);
						for (int _i30 = 0; _i30 < _list29.Count; _i30++)
						{
							KillerEnemies _elem31;
							_elem31 = new KillerEnemies();
							_elem31.Read(iprot);
							value.Add(_elem31);
						}
						iprot.ReadListEnd();
						this.killerEnemies = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 14:
					if (field.Type == TType.I32)
					{
						this.difficulty = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Unknown IDs, including any above 14, are skipped so the rest of the struct can
				// still be read.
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
		TStruct struc = new TStruct("MissionCompleteRequest");
		oprot.WriteStructBegin(struc);
		// A single TField is reused; every block sets its name, type and ID before writing it.
		TField field = new TField();
		// Strings and collections are written only if flagged and non-null. Scalars such as
		// result, lives, coinsForEarlyWaves and difficulty depend on the flag alone, so a flagged
		// zero is still sent.
		if (this.missionId != null && this.__isset.missionId)
		{
			field.Name = "missionId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.missionId);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.result)
		{
			field.Name = "result";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.result);
			oprot.WriteFieldEnd();
		}
		if (this.heroKills != null && this.__isset.heroKills)
		{
			field.Name = "heroKills";
			field.Type = TType.Map;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			// The map header declares string keys, struct values and the dictionary's count, which
			// the reader uses to size its dictionary and bound its loop.
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.heroKills.Count));
			// Dictionary enumeration order is what reaches the wire; Read rebuilds by key and does
			// not depend on it.
			foreach (KeyValuePair<string, HeroKills> _iter36 in this.heroKills)
			{
				oprot.WriteString(_iter36.Key);
				// Each value writes its nested struct right after its key, which is the
				// key-then-value order Read expects.
				_iter36.Value.Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.towerKills != null && this.__isset.towerKills)
		{
			field.Name = "towerKills";
			field.Type = TType.Map;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.towerKills.Count));
			foreach (KeyValuePair<TowerClass, TowerKills> _iter37 in this.towerKills)
			{
				// The enum key goes out as its underlying number, the form Read casts back.
				oprot.WriteI32((int)_iter37.Key);
				_iter37.Value.Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.seenEnemies != null && this.__isset.seenEnemies)
		{
			field.Name = "seenEnemies";
			field.Type = TType.List;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.seenEnemies.Count));
			foreach (string _iter38 in this.seenEnemies)
			{
				oprot.WriteString(_iter38);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.__isset.lives)
		{
			field.Name = "lives";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.lives);
			oprot.WriteFieldEnd();
		}
		if (this.towerPlacements != null && this.__isset.towerPlacements)
		{
			field.Name = "towerPlacements";
			field.Type = TType.List;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.towerPlacements.Count));
			foreach (TowerPlacement _iter39 in this.towerPlacements)
			{
				_iter39.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.towerSales != null && this.__isset.towerSales)
		{
			field.Name = "towerSales";
			field.Type = TType.List;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.towerSales.Count));
			foreach (TowerPlacement _iter40 in this.towerSales)
			{
				_iter40.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.spawnedEnemies != null && this.__isset.spawnedEnemies)
		{
			field.Name = "spawnedEnemies";
			field.Type = TType.Map;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			// Keys and values are both primitives here, so no nested Write is called.
			oprot.WriteMapBegin(new TMap(TType.String, TType.I32, this.spawnedEnemies.Count));
			foreach (KeyValuePair<string, int> _iter41 in this.spawnedEnemies)
			{
				oprot.WriteString(_iter41.Key);
				oprot.WriteI32(_iter41.Value);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.soldTowerSpots != null && this.__isset.soldTowerSpots)
		{
			field.Name = "soldTowerSpots";
			field.Type = TType.List;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.soldTowerSpots.Count));
			foreach (string _iter42 in this.soldTowerSpots)
			{
				oprot.WriteString(_iter42);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.upgradedTowerSpots != null && this.__isset.upgradedTowerSpots)
		{
			field.Name = "upgradedTowerSpots";
			field.Type = TType.Map;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.upgradedTowerSpots.Count));
			foreach (KeyValuePair<string, UpgradedTowerSpots> _iter43 in this.upgradedTowerSpots)
			{
				oprot.WriteString(_iter43.Key);
				_iter43.Value.Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.__isset.coinsForEarlyWaves)
		{
			field.Name = "coinsForEarlyWaves";
			field.Type = TType.I32;
			field.ID = 12;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.coinsForEarlyWaves);
			oprot.WriteFieldEnd();
		}
		if (this.killerEnemies != null && this.__isset.killerEnemies)
		{
			field.Name = "killerEnemies";
			field.Type = TType.List;
			field.ID = 13;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.killerEnemies.Count));
			foreach (KillerEnemies _iter44 in this.killerEnemies)
			{
				_iter44.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.__isset.difficulty)
		{
			field.Name = "difficulty";
			field.Type = TType.I32;
			field.ID = 14;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.difficulty);
			oprot.WriteFieldEnd();
		}
		// The Stop marker closes the field list; Read's loop ends only on it.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool missionId;
		public bool result;
		public bool heroKills;
		public bool towerKills;
		public bool seenEnemies;
		public bool lives;
		public bool towerPlacements;
		public bool towerSales;
		public bool spawnedEnemies;
		public bool soldTowerSpots;
		public bool upgradedTowerSpots;
		public bool coinsForEarlyWaves;
		public bool killerEnemies;
		public bool difficulty;
	}
}
