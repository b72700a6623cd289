/*
 * Carries a challenge battle's outcome as a Thrift struct of eleven optional fields, each with a
 * private backing member whose property setter also raises the matching flag in __isset. Read
 * walks the incoming fields until the stop marker, matches each by id and expected wire type, and
 * fills members through those setters, so everything read is also flagged. Write then emits, in id
 * order 1 to 11, only members that are flagged and, for reference types, not null, so the flags
 * decide what reaches the wire.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Reports the end of a challenge battle of an event.
/// </summary>
[Serializable]
public class EventChallengeCompleteRequest : TAbstractBase, TBase
{
	/// <summary>
	/// Backing members stay at their defaults (null, zero, false) until a setter or Read assigns
	/// them; nothing in this class resets them.
	/// </summary>
	private string _eventId;
	private string _challengeId;
	private MissionResult _result;
	private Dictionary<string, HeroKills> _heroKills;
	private Dictionary<TowerClass, TowerKills> _towerKills;
	private string[] _seenEnemies;
	private TowerPlacement[] _towerPlacements;
	private TowerPlacement[] _towerSales;
	private Dictionary<string, int> _spawnedEnemies;
	private bool _didStopSpecialWave;
	private int _livesTaken;

	/// <summary>
	/// One flag per member; setters and Read set them to true and nothing in this class clears
	/// them, so assigning null still flags a reference member, though Write skips it because of its
	/// null check.
	/// </summary>
	public Isset __isset;

	public EventChallengeCompleteRequest()
	{
	}

	public string eventId
	{
		get
		{
			return this._eventId;
		}
		set
		{
			this.__isset.eventId = true;
			this._eventId = value;
		}
	}

	public string challengeId
	{
		get
		{
			return this._challengeId;
		}
		set
		{
			this.__isset.challengeId = true;
			this._challengeId = value;
		}
	}

	/// <summary>
	/// result is a value type, so __isset.result alone decides whether Write emits it; an unset
	/// result is left off even though _result holds the enum's default value.
	/// </summary>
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

	public string[] seenEnemies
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

	public TowerPlacement[] towerPlacements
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

	public TowerPlacement[] towerSales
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

	public bool didStopSpecialWave
	{
		get
		{
			return this._didStopSpecialWave;
		}
		set
		{
			this.__isset.didStopSpecialWave = true;
			this._didStopSpecialWave = value;
		}
	}

	/// <summary>
	/// Example: a livesTaken never assigned stays 0 and is not written; assigning 0 sets the flag,
	/// so Write sends field 11 with value 0. The same holds for didStopSpecialWave with false.
	/// </summary>
	public int livesTaken
	{
		get
		{
			return this._livesTaken;
		}
		set
		{
			this.__isset.livesTaken = true;
			this._livesTaken = value;
		}
	}


	/// <summary>
	/// Fields may arrive in any order; a field absent from the wire leaves its member untouched, so
	/// reading into a reused instance keeps earlier values, and a field sent twice ends with the
	/// later value.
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
			// An id outside 1 to 11, or a known id whose wire type differs from the expected one,
			// goes to TProtocolUtil.Skip so the reader stays aligned with the next field.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						this.eventId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.challengeId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						// The enum cast does not check the number, so an int with no named
						// MissionResult member is kept as that raw value.
						this.result = (MissionResult)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Map)
					{
						Dictionary<string, HeroKills> value;
						TMap _map1 = iprot.ReadMapBegin();
						// The map header's count sizes the dictionary and bounds the loop; each
						// entry is a string key followed by a nested HeroKills struct filled by
						// its own Read.
						value = new Dictionary<string, HeroKills>(_map1.Count);
						for (int _i2 = 0; _i2 < _map1.Count; _i2++)
						{
							string _key3;
							_key3 = iprot.ReadString();
							HeroKills _val4;
							_val4 = new HeroKills();
							_val4.Read(iprot);
							// Indexer assignment means a repeated key overwrites the earlier entry
							// instead of throwing, so the dictionary can end up with fewer entries
							// than the header count.
							value[_key3] = _val4;
						}
						iprot.ReadMapEnd();
						// The member and its flag are set only after the whole map has been read,
						// so an exception partway through leaves heroKills as it was.
						this.heroKills = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Map)
					{
						Dictionary<TowerClass, TowerKills> value;
						TMap _map5 = iprot.ReadMapBegin();
						value = new Dictionary<TowerClass, TowerKills>(_map5.Count);
						for (int _i6 = 0; _i6 < _map5.Count; _i6++)
						{
							TowerClass _key7;
							// Tower classes travel as I32 keys and are cast back without a range
							// check, as with result.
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
				case 6:
					if (field.Type == TType.List)
					{
						string[] value;
						TList _list9 = iprot.ReadListBegin();
						// The array is allocated at the list header's count and filled by index,
						// so its length always equals the count sent.
						value = new string[_list9.Count];
						for (int _i10 = 0; _i10 < _list9.Count; _i10++)
						{
							string _elem11;
							_elem11 = iprot.ReadString();
							value[_i10] = _elem11;
						}
						iprot.ReadListEnd();
						this.seenEnemies = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.List)
					{
						TowerPlacement[] value;
						TList _list12 = iprot.ReadListBegin();
						value = new TowerPlacement[_list12.Count];
						for (int _i13 = 0; _i13 < _list12.Count; _i13++)
						{
							TowerPlacement _elem14;
							_elem14 = new TowerPlacement();
							_elem14.Read(iprot);
							value[_i13] = _elem14;
						}
						iprot.ReadListEnd();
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
						// Sales use the same TowerPlacement element struct as placements in field
						// 7 and are read the same way, only stored in towerSales.
						TowerPlacement[] value;
						TList _list15 = iprot.ReadListBegin();
						value = new TowerPlacement[_list15.Count];
						for (int _i16 = 0; _i16 < _list15.Count; _i16++)
						{
							TowerPlacement _elem17;
							_elem17 = new TowerPlacement();
							_elem17.Read(iprot);
							value[_i16] = _elem17;
						}
						iprot.ReadListEnd();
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
							// A repeated enemy name overwrites its entry, keeping the last count
							// read.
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
					if (field.Type == TType.Bool)
					{
						this.didStopSpecialWave = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.I32)
					{
						this.livesTaken = iprot.ReadI32();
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
	/// Each block checks the flag and, for reference members, null; with nothing set the output is
	/// an empty struct: begin, stop marker, end.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("EventChallengeCompleteRequest");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every member: Name, Type and ID are overwritten before each
		// WriteFieldBegin, so every block must set all three.
		TField field = new TField();
		if (this.eventId != null && this.__isset.eventId)
		{
			field.Name = "eventId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.eventId);
			oprot.WriteFieldEnd();
		}
		if (this.challengeId != null && this.__isset.challengeId)
		{
			field.Name = "challengeId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.challengeId);
			oprot.WriteFieldEnd();
		}
		// Value-type members (result, didStopSpecialWave, livesTaken) have no null check; the flag
		// alone gates them.
		if (this.__isset.result)
		{
			field.Name = "result";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.result);
			oprot.WriteFieldEnd();
		}
		if (this.heroKills != null && this.__isset.heroKills)
		{
			field.Name = "heroKills";
			field.Type = TType.Map;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			// The map header carries key type, value type and count before the entries, which
			// follow the dictionary's enumeration order rather than any sorted order.
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.heroKills.Count));
			foreach (KeyValuePair<string, HeroKills> _iter26 in this.heroKills)
			{
				oprot.WriteString(_iter26.Key);
				_iter26.Value.Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.towerKills != null && this.__isset.towerKills)
		{
			field.Name = "towerKills";
			field.Type = TType.Map;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			// TowerClass keys are written as their int value, matching the I32 cast back in Read.
			oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, this.towerKills.Count));
			foreach (KeyValuePair<TowerClass, TowerKills> _iter27 in this.towerKills)
			{
				oprot.WriteI32((int)_iter27.Key);
				_iter27.Value.Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.seenEnemies != null && this.__isset.seenEnemies)
		{
			field.Name = "seenEnemies";
			field.Type = TType.List;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.seenEnemies.Length));
			foreach (string _iter28 in this.seenEnemies)
			{
				oprot.WriteString(_iter28);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.towerPlacements != null && this.__isset.towerPlacements)
		{
			field.Name = "towerPlacements";
			field.Type = TType.List;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.towerPlacements.Length));
			foreach (TowerPlacement _iter29 in this.towerPlacements)
			{
				_iter29.Write(oprot);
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
			oprot.WriteListBegin(new TList(TType.Struct, this.towerSales.Length));
			foreach (TowerPlacement _iter30 in this.towerSales)
			{
				_iter30.Write(oprot);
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
			oprot.WriteMapBegin(new TMap(TType.String, TType.I32, this.spawnedEnemies.Count));
			foreach (KeyValuePair<string, int> _iter31 in this.spawnedEnemies)
			{
				oprot.WriteString(_iter31.Key);
				oprot.WriteI32(_iter31.Value);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.__isset.didStopSpecialWave)
		{
			field.Name = "didStopSpecialWave";
			field.Type = TType.Bool;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(this.didStopSpecialWave);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.livesTaken)
		{
			field.Name = "livesTaken";
			field.Type = TType.I32;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.livesTaken);
			oprot.WriteFieldEnd();
		}
		// The stop marker ends the field list; a reader's loop breaks on it.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool eventId;
		public bool challengeId;
		public bool result;
		public bool heroKills;
		public bool towerKills;
		public bool seenEnemies;
		public bool towerPlacements;
		public bool towerSales;
		public bool spawnedEnemies;
		public bool didStopSpecialWave;
		public bool livesTaken;
	}
}
