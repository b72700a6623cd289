/*
 * Describes one mission as a Thrift struct and adds derived lookups on top. Strings and the wave
 * list sit behind setters that raise __isset flags. The numeric and enum members are plain public
 * fields with no flag, so Write sends them every time, defaults included. Once a world is linked,
 * faction and enemyFaction pick that world's factions by forceSide, and boss resolves boss_EnemyId
 * in the current ClientDataModel. name and description are localization lookups keyed on id.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A mission: its side and type, its waves, starting coins and defense points, the score thresholds of its
/// stars, its map and music, its index in its world and its boss. The world is not serialized: the world's
/// missions setter (ClientDataModel.WorldPostProcess) or SetWorldDM links it.
/// </summary>
[Serializable]
public class MissionDM : TAbstractBase, TBase
{
	private string _id;
	/// <summary>
	/// Wave IDs in array order; Read replaces the whole array rather than appending to it.
	/// </summary>
	private string[] _waveIds;
	private string _prerequisite_MissionId;
	private string _bgmAssetName;
	private string _mapAssetName;
	private string _mapPreviewAssetName;
	private string _boss_EnemyId;

	/// <summary>
	/// Plain field with no flag; a mission decoded without field 2 keeps the enum's zero value.
	/// </summary>
	public ForceSide forceSide;
	public MissionType missionType;
	public int startingCoins;
	public int defensePoints;
	/// <summary>
	/// Stored as float but sent as a double in field 8, so the narrowing on Read may change the
	/// last digits.
	/// </summary>
	public float twoStarsRatingCondition;
	public float threeStarsRatingCondition;
	public float missionDurationSeconds;
	public int bgmBundleId;
	public int mapBundleId;
	public int mapPreviewBundleId;
	public int missionIndex;

	/// <summary>
	/// A freshly decoded mission holds null here until SetWorldDM is called.
	/// </summary>
	private WorldDM _worldDM;

	public MissionDM.Isset __isset;

	public MissionDM()
	{
	}

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			__isset.id = true;
			_id = value;
		}
	}

	public string[] waveIds
	{
		get
		{
			return _waveIds;
		}
		set
		{
			__isset.waveIds = true;
			_waveIds = value;
		}
	}

	public string prerequisite_MissionId
	{
		get
		{
			return _prerequisite_MissionId;
		}
		set
		{
			__isset.prerequisite_MissionId = true;
			_prerequisite_MissionId = value;
		}
	}

	public string bgmAssetName
	{
		get
		{
			return _bgmAssetName;
		}
		set
		{
			__isset.bgmAssetName = true;
			_bgmAssetName = value;
		}
	}

	public string mapAssetName
	{
		get
		{
			return _mapAssetName;
		}
		set
		{
			__isset.mapAssetName = true;
			_mapAssetName = value;
		}
	}

	public string mapPreviewAssetName
	{
		get
		{
			return _mapPreviewAssetName;
		}
		set
		{
			__isset.mapPreviewAssetName = true;
			_mapPreviewAssetName = value;
		}
	}

	public string boss_EnemyId
	{
		get
		{
			return _boss_EnemyId;
		}
		set
		{
			__isset.boss_EnemyId = true;
			_boss_EnemyId = value;
		}
	}

	public string name
	{
		get
		{
			// The key is id with _name appended: an id of m1 looks up m1_name.
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			// Same scheme as name, with the _description suffix.
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	public WorldDM worldDM
	{
		get
		{
			return _worldDM;
		}
	}

	/// <summary>
	/// Replaces any previous link without checking that this mission is in that world's list;
	/// passing null sends faction and enemyFaction back to their defaults.
	/// </summary>
	public void SetWorldDM(WorldDM worldDM)
	{
		_worldDM = worldDM;
	}

	/// <summary>
	/// The player's faction: the world's faction of the mission's side. Without a world it is the
	/// default faction.
	/// </summary>
	public Faction faction
	{
		get
		{
			if (_worldDM == null)
			{
				return default(Faction);
			}
			// Only DARK_SIDE picks the dark faction; every other side value, including an unnamed
			// number cast from the wire, picks the light one.
			return forceSide == ForceSide.DARK_SIDE ? _worldDM.darkSide_Faction : _worldDM.lightSide_Faction;
		}
	}

	/// <summary>
	/// The enemies' faction: the world's faction of the other side.
	/// </summary>
	public Faction enemyFaction
	{
		get
		{
			if (_worldDM == null)
			{
				return default(Faction);
			}
			// Mirror image of faction: a DARK_SIDE mission faces the world's light faction, and
			// any other side faces the dark one.
			return forceSide == ForceSide.DARK_SIDE ? _worldDM.lightSide_Faction : _worldDM.darkSide_Faction;
		}
	}

	/// <summary>
	/// The boss enemy, or null when the mission has none or the enemy is not in the data model.
	/// </summary>
	public EnemyDM boss
	{
		get
		{
			// Each guard returns null instead of throwing: no boss ID, no current data model, or
			// no enemy table.
			if (string.IsNullOrEmpty(boss_EnemyId) || ClientDataModel.current == null || ClientDataModel.current.enemiesDM == null)
			{
				return null;
			}
			EnemyDM enemyDM;
			// TryGetValue turns an ID missing from the table into null rather than a
			// KeyNotFoundException.
			return ClientDataModel.current.enemiesDM.TryGetValue(boss_EnemyId, out enemyDM) ? enemyDM : null;
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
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
					if (field.Type == TType.String)
					{
						// Goes through the setter so the id flag is raised; the plain fields below
						// are assigned directly and have no flag to raise.
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						forceSide = (ForceSide)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						missionType = (MissionType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						// Sized from the count in the list header and filled by index.
						string[] _v1 = new string[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							string _elem4 = iprot.ReadString();
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						// Assigned only after the list ends, so a failure inside the loop leaves
						// the previous array in place.
						waveIds = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						startingCoins = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						defensePoints = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						prerequisite_MissionId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.Double)
					{
						// Narrowed from double to float, so 0.1 read here goes out again on Write
						// as 0.100000001490116....
						twoStarsRatingCondition = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.Double)
					{
						threeStarsRatingCondition = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.Double)
					{
						missionDurationSeconds = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.String)
					{
						bgmAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.I32)
					{
						bgmBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.String)
					{
						mapAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 14:
					if (field.Type == TType.I32)
					{
						mapBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 15:
					if (field.Type == TType.String)
					{
						mapPreviewAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 16:
					if (field.Type == TType.I32)
					{
						mapPreviewBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 17:
					if (field.Type == TType.I32)
					{
						missionIndex = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 18:
					if (field.Type == TType.String)
					{
						boss_EnemyId = iprot.ReadString();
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
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("MissionDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		// A mission that was never filled still sends forceSide and missionType as 0.
		field.Name = "forceSide";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)forceSide);
		oprot.WriteFieldEnd();
		field.Name = "missionType";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)missionType);
		oprot.WriteFieldEnd();
		if (waveIds != null && __isset.waveIds)
		{
			field.Name = "waveIds";
			field.Type = TType.List;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			// The header count is the array length, which the reader uses to size its array.
			oprot.WriteListBegin(new TList(TType.String, waveIds.Length));
			foreach (string _iter5 in waveIds)
			{
				oprot.WriteString(_iter5);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		field.Name = "startingCoins";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(startingCoins);
		oprot.WriteFieldEnd();
		field.Name = "defensePoints";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(defensePoints);
		oprot.WriteFieldEnd();
		if (prerequisite_MissionId != null && __isset.prerequisite_MissionId)
		{
			field.Name = "prerequisite_MissionId";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(prerequisite_MissionId);
			oprot.WriteFieldEnd();
		}
		field.Name = "twoStarsRatingCondition";
		field.Type = TType.Double;
		field.ID = 8;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(twoStarsRatingCondition);
		oprot.WriteFieldEnd();
		field.Name = "threeStarsRatingCondition";
		field.Type = TType.Double;
		field.ID = 9;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(threeStarsRatingCondition);
		oprot.WriteFieldEnd();
		field.Name = "missionDurationSeconds";
		field.Type = TType.Double;
		field.ID = 10;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(missionDurationSeconds);
		oprot.WriteFieldEnd();
		if (bgmAssetName != null && __isset.bgmAssetName)
		{
			field.Name = "bgmAssetName";
			field.Type = TType.String;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(bgmAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "bgmBundleId";
		field.Type = TType.I32;
		field.ID = 12;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bgmBundleId);
		oprot.WriteFieldEnd();
		if (mapAssetName != null && __isset.mapAssetName)
		{
			field.Name = "mapAssetName";
			field.Type = TType.String;
			field.ID = 13;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(mapAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "mapBundleId";
		field.Type = TType.I32;
		field.ID = 14;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(mapBundleId);
		oprot.WriteFieldEnd();
		if (mapPreviewAssetName != null && __isset.mapPreviewAssetName)
		{
			field.Name = "mapPreviewAssetName";
			field.Type = TType.String;
			field.ID = 15;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(mapPreviewAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "mapPreviewBundleId";
		field.Type = TType.I32;
		field.ID = 16;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(mapPreviewBundleId);
		oprot.WriteFieldEnd();
		field.Name = "missionIndex";
		field.Type = TType.I32;
		field.ID = 17;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(missionIndex);
		oprot.WriteFieldEnd();
		if (boss_EnemyId != null && __isset.boss_EnemyId)
		{
			field.Name = "boss_EnemyId";
			field.Type = TType.String;
			field.ID = 18;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(boss_EnemyId);
			oprot.WriteFieldEnd();
		}
		// Stop closes the field list; worldDM and the derived properties never reach the wire.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool waveIds;
		public bool prerequisite_MissionId;
		public bool bgmAssetName;
		public bool mapAssetName;
		public bool mapPreviewAssetName;
		public bool boss_EnemyId;
	}
}
