/*
 * Holds a world's data, read from and written to a Thrift protocol, plus a few members that are
 * filled or derived on the client. String and array members sit behind setters that raise flags in
 * __isset, and they are written only when flagged and not null. The int, enum and bool fields are
 * public, have no flag and are always written, so a reader gets explicit zeros for any never set.
 * name and description are looked up from id, and setting missions links each mission back to this
 * world. Field ids run from 1 to 22, with 5 unused.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A world (planet): its order among the worlds, the factions of its two sides, its missions (as light and
/// dark mission pairs) and the assets of its planet, map, background, terrain taps and tower decorations.
/// missions is not serialized: ClientDataModel.WorldPostProcess sets it, ordered by mission index.
/// </summary>
[Serializable]
public class WorldDM : TAbstractBase, TBase
{
	private string _id;
	/// <summary>
	/// planetIndex is a string kept apart from the integer planetOrder; the two are read, flagged
	/// and written separately.
	/// </summary>
	private string _planetIndex;
	private MissionDef[] _missionDefs;
	private string _prerequisite_WorldId;
	private string _planetAssetName;
	private string _planetIconAssetName;
	private string _mapAssetName;
	private string _backgroundAssetName;
	private string _terrainTapAssetName;
	private string _towerDecorationAssetName;
	private string _buildableSpotAssetName;

	/// <summary>
	/// These value fields have no flag: Read sets them directly and Write always sends them, as 0,
	/// false or the enum's zero value when never assigned.
	/// </summary>
	public int planetOrder;
	public ForceSide forceSide;
	public Faction lightSide_Faction;
	public Faction darkSide_Faction;
	/// <summary>
	/// playable is a plain bool, false until Read meets field 10 or other code sets it.
	/// </summary>
	public bool playable;
	/// <summary>
	/// There is a bundle int for the planet, map, background, terrain tap and tower decoration, but
	/// none for planetIconAssetName or buildableSpotAssetName.
	/// </summary>
	public int planetBundle;
	public int mapBundle;
	public int backgroundBundle;
	public int terrainTapBundle;
	public int towerDecorationBundle;

	/// <summary>
	/// Set only through the missions setter; it has no flag and no field id, so it survives neither
	/// Write nor Read.
	/// </summary>
	private List<MissionDM> _missions;

	/// <summary>
	/// A struct of flags, all false on a new instance; setters raise them, and nothing in this
	/// class lowers them.
	/// </summary>
	public WorldDM.Isset __isset;

	public WorldDM()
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

	public string planetIndex
	{
		get
		{
			return _planetIndex;
		}
		set
		{
			__isset.planetIndex = true;
			_planetIndex = value;
		}
	}

	public MissionDef[] missionDefs
	{
		get
		{
			return _missionDefs;
		}
		set
		{
			__isset.missionDefs = true;
			// The array reference is stored as given, not copied.
			_missionDefs = value;
		}
	}

	public string prerequisite_WorldId
	{
		get
		{
			return _prerequisite_WorldId;
		}
		set
		{
			__isset.prerequisite_WorldId = true;
			_prerequisite_WorldId = value;
		}
	}

	public string planetAssetName
	{
		get
		{
			return _planetAssetName;
		}
		set
		{
			__isset.planetAssetName = true;
			_planetAssetName = value;
		}
	}

	public string planetIconAssetName
	{
		get
		{
			return _planetIconAssetName;
		}
		set
		{
			__isset.planetIconAssetName = true;
			_planetIconAssetName = value;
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

	public string backgroundAssetName
	{
		get
		{
			return _backgroundAssetName;
		}
		set
		{
			__isset.backgroundAssetName = true;
			_backgroundAssetName = value;
		}
	}

	public string terrainTapAssetName
	{
		get
		{
			return _terrainTapAssetName;
		}
		set
		{
			__isset.terrainTapAssetName = true;
			_terrainTapAssetName = value;
		}
	}

	public string towerDecorationAssetName
	{
		get
		{
			return _towerDecorationAssetName;
		}
		set
		{
			__isset.towerDecorationAssetName = true;
			_towerDecorationAssetName = value;
		}
	}

	public string buildableSpotAssetName
	{
		get
		{
			return _buildableSpotAssetName;
		}
		set
		{
			__isset.buildableSpotAssetName = true;
			_buildableSpotAssetName = value;
		}
	}

	public string name
	{
		get
		{
			// The key is id followed by "_name"; for example, id "w1" gives "w1_name". With a null
			// id, C# concatenation yields just "_name". The lookup runs on every read and is not
			// cached.
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			// Same rule as name, using the "_description" suffix.
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	/// <summary>
	/// The world's missions of both sides, in mission index order. Setting them also links each
	/// mission to this world.
	/// </summary>
	public List<MissionDM> missions
	{
		get
		{
			return _missions;
		}
		set
		{
			// The list reference itself is stored, not a copy, and no flag is raised; missions
			// linked from an earlier list are not unlinked.
			_missions = value;
			if (_missions == null)
			{
				// A null list is kept as null and nothing is linked.
				return;
			}
			foreach (MissionDM mission in _missions)
			{
				// Null entries stay in the list but are not linked.
				if (mission != null)
				{
					mission.SetWorldDM(this);
				}
			}
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Fields may arrive in any order, and a member absent from the input keeps its current
		// value, so reading into an instance already in use mixes old and new data.
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			// Each id fills a member only when its wire type matches too. No case handles id 5, so
			// a field 5 is skipped like any unknown id.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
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
						// planetOrder is assigned to the field directly, with no flag to raise.
						planetOrder = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						planetIndex = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						// Casting an int to ForceSide accepts any value, including one that names
						// no member of the enum; the same holds for the two Faction fields.
						forceSide = (ForceSide)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						lightSide_Faction = (Faction)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						darkSide_Faction = (Faction)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						// The array is sized from the count on the wire, and each MissionDef reads
						// itself in turn; missionDefs is replaced only after every element is
						// read.
						MissionDef[] _v1 = new MissionDef[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							MissionDef _elem4 = new MissionDef();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						missionDefs = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.String)
					{
						prerequisite_WorldId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.Bool)
					{
						playable = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.String)
					{
						planetAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.String)
					{
						planetIconAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.I32)
					{
						planetBundle = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 14:
					if (field.Type == TType.String)
					{
						mapAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 15:
					if (field.Type == TType.I32)
					{
						mapBundle = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 16:
					if (field.Type == TType.String)
					{
						backgroundAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 17:
					if (field.Type == TType.I32)
					{
						backgroundBundle = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 18:
					if (field.Type == TType.String)
					{
						terrainTapAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 19:
					if (field.Type == TType.I32)
					{
						terrainTapBundle = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 20:
					if (field.Type == TType.String)
					{
						towerDecorationAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 21:
					if (field.Type == TType.String)
					{
						buildableSpotAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 22:
					if (field.Type == TType.I32)
					{
						towerDecorationBundle = iprot.ReadI32();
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
		TStruct struc = new TStruct("WorldDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused throughout, so each block sets name, type and id before
		// WriteFieldBegin; leaving one out would send the previous field's value.
		TField field = new TField();
		// id is left out when unset or null, so the output can lack the world's key entirely.
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		// planetOrder is sent unconditionally, even when it was never read or assigned.
		field.Name = "planetOrder";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(planetOrder);
		oprot.WriteFieldEnd();
		if (planetIndex != null && __isset.planetIndex)
		{
			field.Name = "planetIndex";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(planetIndex);
			oprot.WriteFieldEnd();
		}
		field.Name = "forceSide";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		// Enums go on the wire as their int values, matching the casts in Read.
		oprot.WriteI32((int)forceSide);
		oprot.WriteFieldEnd();
		field.Name = "lightSide_Faction";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)lightSide_Faction);
		oprot.WriteFieldEnd();
		field.Name = "darkSide_Faction";
		field.Type = TType.I32;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)darkSide_Faction);
		oprot.WriteFieldEnd();
		// Unset or null missionDefs are left out, while an empty array is written as an empty
		// list.
		if (missionDefs != null && __isset.missionDefs)
		{
			field.Name = "missionDefs";
			field.Type = TType.List;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			// The list header declares struct elements and the array length; each MissionDef then
			// writes itself, so every entry must be non-null.
			oprot.WriteListBegin(new TList(TType.Struct, missionDefs.Length));
			foreach (MissionDef _iter5 in missionDefs)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (prerequisite_WorldId != null && __isset.prerequisite_WorldId)
		{
			field.Name = "prerequisite_WorldId";
			field.Type = TType.String;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(prerequisite_WorldId);
			oprot.WriteFieldEnd();
		}
		// playable is always sent, and goes out as false when never assigned.
		field.Name = "playable";
		field.Type = TType.Bool;
		field.ID = 10;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(playable);
		oprot.WriteFieldEnd();
		if (planetAssetName != null && __isset.planetAssetName)
		{
			field.Name = "planetAssetName";
			field.Type = TType.String;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(planetAssetName);
			oprot.WriteFieldEnd();
		}
		if (planetIconAssetName != null && __isset.planetIconAssetName)
		{
			field.Name = "planetIconAssetName";
			field.Type = TType.String;
			field.ID = 12;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(planetIconAssetName);
			oprot.WriteFieldEnd();
		}
		// planetBundle goes out whether or not planetAssetName did.
		field.Name = "planetBundle";
		field.Type = TType.I32;
		field.ID = 13;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(planetBundle);
		oprot.WriteFieldEnd();
		if (mapAssetName != null && __isset.mapAssetName)
		{
			field.Name = "mapAssetName";
			field.Type = TType.String;
			field.ID = 14;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(mapAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "mapBundle";
		field.Type = TType.I32;
		field.ID = 15;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(mapBundle);
		oprot.WriteFieldEnd();
		if (backgroundAssetName != null && __isset.backgroundAssetName)
		{
			field.Name = "backgroundAssetName";
			field.Type = TType.String;
			field.ID = 16;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(backgroundAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "backgroundBundle";
		field.Type = TType.I32;
		field.ID = 17;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(backgroundBundle);
		oprot.WriteFieldEnd();
		if (terrainTapAssetName != null && __isset.terrainTapAssetName)
		{
			field.Name = "terrainTapAssetName";
			field.Type = TType.String;
			field.ID = 18;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(terrainTapAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "terrainTapBundle";
		field.Type = TType.I32;
		field.ID = 19;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(terrainTapBundle);
		oprot.WriteFieldEnd();
		if (towerDecorationAssetName != null && __isset.towerDecorationAssetName)
		{
			field.Name = "towerDecorationAssetName";
			field.Type = TType.String;
			field.ID = 20;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerDecorationAssetName);
			oprot.WriteFieldEnd();
		}
		if (buildableSpotAssetName != null && __isset.buildableSpotAssetName)
		{
			field.Name = "buildableSpotAssetName";
			field.Type = TType.String;
			field.ID = 21;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(buildableSpotAssetName);
			oprot.WriteFieldEnd();
		}
		// Written after buildableSpotAssetName (21) so that fields go out in ascending id order;
		// Read accepts them in any order because it switches on id.
		field.Name = "towerDecorationBundle";
		field.Type = TType.I32;
		field.ID = 22;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(towerDecorationBundle);
		oprot.WriteFieldEnd();
		// The stop marker ends the struct and is what Read's loop waits for.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Holds flags only for the string and array members; the value fields, name, description and
	/// missions have none.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool planetIndex;
		public bool missionDefs;
		public bool prerequisite_WorldId;
		public bool planetAssetName;
		public bool planetIconAssetName;
		public bool mapAssetName;
		public bool backgroundAssetName;
		public bool terrainTapAssetName;
		public bool towerDecorationAssetName;
		public bool buildableSpotAssetName;
	}
}
