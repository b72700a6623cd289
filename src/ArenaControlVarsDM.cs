/*
 * Holds the arena's tuning values as optional fields with ids 1 to 28 and moves them to and from a
 * protocol stream. Each property setter raises a matching flag in __isset, and Read stores values
 * only through those setters, so after a read the flags mark exactly which fields arrived with the
 * expected type. Write walks the fields in id order and emits one only when its flag is raised; a
 * string must also be non-null. Fractional values travel as doubles but are kept as float in
 * memory.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Tuning of the arena events: gates, hero offer and reward, ticket cost, starting scraps and time,
/// frenzy, power-up drops, the enemies' event point curve, the crowd sounds, the tower effects and
/// the dynamic tutorial steps the arena shows.
/// </summary>
[Serializable]
public class ArenaControlVarsDM : TAbstractBase, TBase
{
	/// <summary>
	/// Backing fields hold their defaults (null, 0 or 0f) until a setter runs, and the getters
	/// return those defaults for fields the stream never carried. Check __isset to tell an explicit
	/// zero apart from an absent field.
	/// </summary>
	private string _missionGateLS;
	private string _missionGateDS;
	/// <summary>
	/// Carried on the wire as a 64-bit integer (field 3), unlike the 32-bit counts around it.
	/// </summary>
	private long _heroOfferEndTs;
	private string _heroReward;
	private int _arenaTicketCost;
	private int _arenaInitialScrapsAmount;
	/// <summary>
	/// Counts and limits are 32-bit ints, sent as I32. The type used in Read and in Write must
	/// match, or the reader on the other side skips the field.
	/// </summary>
	private int _arenaInitialTimeLimit;
	private int _arenaSpecialWaveTimeLimit;
	private int _specialWaveEPValue;
	private int _frenzyPointsToActivate;
	/// <summary>
	/// The float fields are narrowed from doubles in Read and widened back in Write, so a value a
	/// float cannot hold exactly does not round-trip: 0.1 comes back as about 0.100000001.
	/// </summary>
	private float _frenzyDuration;
	private float _frenzyMultiplierPerKill;
	private float _minPowerUpDropTime;
	private float _maxPowerUpDropTime;
	private int _enemiesMaxLevel;
	private float _enemiesEventPointsCurveMod;
	private string _crowdSfx;
	private string _crowdWaveStartSfx;
	private string _crowdHeroDeathSfx;
	private string _crowdFrenzySfx;
	private string _towerRepairAssetId;
	private string _towerActivationEffect;
	private string _towerDeactivationEffect;
	private string _dynamicTutorialGroupKey;
	private string _dynamicTutorialFrenzy;
	private string _dynamicTutorialDeathMark;
	private string _dynamicTutorialMortar;
	private string _eventMainRewardHowToGetHelpPageId;

	/// <summary>
	/// Public and mutable. Clearing a flag here hides a set value from Write without touching the
	/// value itself.
	/// </summary>
	public Isset __isset;

	public ArenaControlVarsDM()
	{
	}

	public string missionGateLS
	{
		get
		{
			return _missionGateLS;
		}
		set
		{
			// Raising the flag on every assignment, including null or 0, is what tells Write the
			// field belongs in the output. This setter and the other 27 follow the same pattern.
			__isset.missionGateLS = true;
			_missionGateLS = value;
		}
	}

	public string missionGateDS
	{
		get
		{
			return _missionGateDS;
		}
		set
		{
			__isset.missionGateDS = true;
			_missionGateDS = value;
		}
	}

	public long heroOfferEndTs
	{
		get
		{
			return _heroOfferEndTs;
		}
		set
		{
			// For this value type Write tests only the flag, so an explicit 0 is still sent once
			// it has been assigned.
			__isset.heroOfferEndTs = true;
			_heroOfferEndTs = value;
		}
	}

	public string heroReward
	{
		get
		{
			return _heroReward;
		}
		set
		{
			__isset.heroReward = true;
			_heroReward = value;
		}
	}

	public int arenaTicketCost
	{
		get
		{
			return _arenaTicketCost;
		}
		set
		{
			__isset.arenaTicketCost = true;
			_arenaTicketCost = value;
		}
	}

	public int arenaInitialScrapsAmount
	{
		get
		{
			return _arenaInitialScrapsAmount;
		}
		set
		{
			__isset.arenaInitialScrapsAmount = true;
			_arenaInitialScrapsAmount = value;
		}
	}

	public int arenaInitialTimeLimit
	{
		get
		{
			return _arenaInitialTimeLimit;
		}
		set
		{
			__isset.arenaInitialTimeLimit = true;
			_arenaInitialTimeLimit = value;
		}
	}

	public int arenaSpecialWaveTimeLimit
	{
		get
		{
			return _arenaSpecialWaveTimeLimit;
		}
		set
		{
			__isset.arenaSpecialWaveTimeLimit = true;
			_arenaSpecialWaveTimeLimit = value;
		}
	}

	public int specialWaveEPValue
	{
		get
		{
			return _specialWaveEPValue;
		}
		set
		{
			__isset.specialWaveEPValue = true;
			_specialWaveEPValue = value;
		}
	}

	public int frenzyPointsToActivate
	{
		get
		{
			return _frenzyPointsToActivate;
		}
		set
		{
			__isset.frenzyPointsToActivate = true;
			_frenzyPointsToActivate = value;
		}
	}

	public float frenzyDuration
	{
		get
		{
			return _frenzyDuration;
		}
		set
		{
			__isset.frenzyDuration = true;
			_frenzyDuration = value;
		}
	}

	public float frenzyMultiplierPerKill
	{
		get
		{
			return _frenzyMultiplierPerKill;
		}
		set
		{
			__isset.frenzyMultiplierPerKill = true;
			_frenzyMultiplierPerKill = value;
		}
	}

	public float minPowerUpDropTime
	{
		get
		{
			return _minPowerUpDropTime;
		}
		set
		{
			__isset.minPowerUpDropTime = true;
			_minPowerUpDropTime = value;
		}
	}

	public float maxPowerUpDropTime
	{
		get
		{
			return _maxPowerUpDropTime;
		}
		set
		{
			__isset.maxPowerUpDropTime = true;
			_maxPowerUpDropTime = value;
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

	public float enemiesEventPointsCurveMod
	{
		get
		{
			return _enemiesEventPointsCurveMod;
		}
		set
		{
			__isset.enemiesEventPointsCurveMod = true;
			_enemiesEventPointsCurveMod = value;
		}
	}

	public string crowdSfx
	{
		get
		{
			return _crowdSfx;
		}
		set
		{
			__isset.crowdSfx = true;
			_crowdSfx = value;
		}
	}

	public string crowdWaveStartSfx
	{
		get
		{
			return _crowdWaveStartSfx;
		}
		set
		{
			__isset.crowdWaveStartSfx = true;
			_crowdWaveStartSfx = value;
		}
	}

	public string crowdHeroDeathSfx
	{
		get
		{
			return _crowdHeroDeathSfx;
		}
		set
		{
			__isset.crowdHeroDeathSfx = true;
			_crowdHeroDeathSfx = value;
		}
	}

	public string crowdFrenzySfx
	{
		get
		{
			return _crowdFrenzySfx;
		}
		set
		{
			__isset.crowdFrenzySfx = true;
			_crowdFrenzySfx = value;
		}
	}

	public string towerRepairAssetId
	{
		get
		{
			return _towerRepairAssetId;
		}
		set
		{
			__isset.towerRepairAssetId = true;
			_towerRepairAssetId = value;
		}
	}

	public string towerActivationEffect
	{
		get
		{
			return _towerActivationEffect;
		}
		set
		{
			__isset.towerActivationEffect = true;
			_towerActivationEffect = value;
		}
	}

	public string towerDeactivationEffect
	{
		get
		{
			return _towerDeactivationEffect;
		}
		set
		{
			__isset.towerDeactivationEffect = true;
			_towerDeactivationEffect = value;
		}
	}

	public string dynamicTutorialGroupKey
	{
		get
		{
			return _dynamicTutorialGroupKey;
		}
		set
		{
			__isset.dynamicTutorialGroupKey = true;
			_dynamicTutorialGroupKey = value;
		}
	}

	public string dynamicTutorialFrenzy
	{
		get
		{
			return _dynamicTutorialFrenzy;
		}
		set
		{
			__isset.dynamicTutorialFrenzy = true;
			_dynamicTutorialFrenzy = value;
		}
	}

	public string dynamicTutorialDeathMark
	{
		get
		{
			return _dynamicTutorialDeathMark;
		}
		set
		{
			__isset.dynamicTutorialDeathMark = true;
			_dynamicTutorialDeathMark = value;
		}
	}

	public string dynamicTutorialMortar
	{
		get
		{
			return _dynamicTutorialMortar;
		}
		set
		{
			__isset.dynamicTutorialMortar = true;
			_dynamicTutorialMortar = value;
		}
	}

	public string eventMainRewardHowToGetHelpPageId
	{
		get
		{
			return _eventMainRewardHowToGetHelpPageId;
		}
		set
		{
			__isset.eventMainRewardHowToGetHelpPageId = true;
			_eventMainRewardHowToGetHelpPageId = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		// Read does not clear existing values or flags before looping, so reading into a reused
		// instance keeps any field that the new stream omits.
		iprot.ReadStructBegin();
		while (true)
		{
			// Each field header gives an id and a wire type. The switch decides by id, and the
			// type test inside each case guards against a peer that sends the same id with another
			// type.
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				// The stop marker is the only exit from this loop, so every writer must end the
				// struct with WriteFieldStop.
				break;
			}
			// Ids 1 to 28 each map to one property. Both ends agree on the numbering, not on the
			// property names.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						// Assigning through the property rather than the backing field is what
						// raises the isset flag for a value that was read.
						missionGateLS = iprot.ReadString();
					}
					else
					{
						// On a type mismatch the value is skipped so the stream stays aligned on
						// the next field header; the property and its flag keep whatever they held
						// before.
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						missionGateDS = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I64)
					{
						// Field 3 must arrive as I64. An I32 with this id is skipped, not widened.
						heroOfferEndTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						heroReward = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						// A repeated id overwrites the earlier value, so the last occurrence in
						// the stream wins.
						arenaTicketCost = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						arenaInitialScrapsAmount = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						arenaInitialTimeLimit = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.I32)
					{
						arenaSpecialWaveTimeLimit = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.I32)
					{
						specialWaveEPValue = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.I32)
					{
						frenzyPointsToActivate = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.Double)
					{
						// The double is narrowed to float here. A value like 2.5 stays exact,
						// while a value beyond float range becomes infinity.
						frenzyDuration = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.Double)
					{
						frenzyMultiplierPerKill = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.Double)
					{
						minPowerUpDropTime = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 14:
					if (field.Type == TType.Double)
					{
						maxPowerUpDropTime = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 15:
					if (field.Type == TType.I32)
					{
						enemiesMaxLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 16:
					if (field.Type == TType.Double)
					{
						// Same narrowing as the frenzy and drop-time fields, so only about seven
						// significant digits survive.
						enemiesEventPointsCurveMod = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 17:
					if (field.Type == TType.String)
					{
						crowdSfx = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 18:
					if (field.Type == TType.String)
					{
						crowdWaveStartSfx = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 19:
					if (field.Type == TType.String)
					{
						crowdHeroDeathSfx = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 20:
					if (field.Type == TType.String)
					{
						crowdFrenzySfx = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 21:
					if (field.Type == TType.String)
					{
						towerRepairAssetId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 22:
					if (field.Type == TType.String)
					{
						towerActivationEffect = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 23:
					if (field.Type == TType.String)
					{
						towerDeactivationEffect = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 24:
					if (field.Type == TType.String)
					{
						dynamicTutorialGroupKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 25:
					if (field.Type == TType.String)
					{
						dynamicTutorialFrenzy = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 26:
					if (field.Type == TType.String)
					{
						dynamicTutorialDeathMark = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 27:
					if (field.Type == TType.String)
					{
						dynamicTutorialMortar = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 28:
					if (field.Type == TType.String)
					{
						eventMainRewardHowToGetHelpPageId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Unknown ids are skipped whole, nested structs and lists included, so a peer may
				// add ids beyond 28 without breaking this reader.
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			// ReadFieldEnd runs after every case, skips included, so the protocol's per-field
			// bookkeeping stays in step.
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		// Fields are emitted in ascending id order. Read matches by id and does not depend on this
		// order, but the fixed order keeps the output stable.
		TStruct struc = new TStruct("ArenaControlVarsDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every entry. Name, Type and ID are all overwritten before each
		// WriteFieldBegin, so any new field block must set all three.
		TField field = new TField();
		// Strings need both a non-null value and a raised flag. A null assigned through the setter
		// raises the flag but is still left out.
		if (missionGateLS != null && __isset.missionGateLS)
		{
			field.Name = "missionGateLS";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionGateLS);
			// Each WriteFieldBegin is paired with a WriteFieldEnd after the value, mirroring
			// ReadFieldBegin and ReadFieldEnd in Read.
			oprot.WriteFieldEnd();
		}
		if (missionGateDS != null && __isset.missionGateDS)
		{
			field.Name = "missionGateDS";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionGateDS);
			oprot.WriteFieldEnd();
		}
		// Value-type fields test only the flag, since they cannot be null.
		if (__isset.heroOfferEndTs)
		{
			field.Name = "heroOfferEndTs";
			field.Type = TType.I64;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(heroOfferEndTs);
			oprot.WriteFieldEnd();
		}
		if (heroReward != null && __isset.heroReward)
		{
			field.Name = "heroReward";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(heroReward);
			oprot.WriteFieldEnd();
		}
		// An assigned 0 is written, because the flag decides, not the value.
		if (__isset.arenaTicketCost)
		{
			field.Name = "arenaTicketCost";
			field.Type = TType.I32;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(arenaTicketCost);
			oprot.WriteFieldEnd();
		}
		if (__isset.arenaInitialScrapsAmount)
		{
			field.Name = "arenaInitialScrapsAmount";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(arenaInitialScrapsAmount);
			oprot.WriteFieldEnd();
		}
		if (__isset.arenaInitialTimeLimit)
		{
			field.Name = "arenaInitialTimeLimit";
			field.Type = TType.I32;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(arenaInitialTimeLimit);
			oprot.WriteFieldEnd();
		}
		if (__isset.arenaSpecialWaveTimeLimit)
		{
			field.Name = "arenaSpecialWaveTimeLimit";
			field.Type = TType.I32;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(arenaSpecialWaveTimeLimit);
			oprot.WriteFieldEnd();
		}
		if (__isset.specialWaveEPValue)
		{
			field.Name = "specialWaveEPValue";
			field.Type = TType.I32;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(specialWaveEPValue);
			oprot.WriteFieldEnd();
		}
		if (__isset.frenzyPointsToActivate)
		{
			field.Name = "frenzyPointsToActivate";
			field.Type = TType.I32;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(frenzyPointsToActivate);
			oprot.WriteFieldEnd();
		}
		// WriteDouble receives the float widened to double, which matches the TType.Double that
		// Read expects for ids 11 to 14 and 16.
		if (__isset.frenzyDuration)
		{
			field.Name = "frenzyDuration";
			field.Type = TType.Double;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(frenzyDuration);
			oprot.WriteFieldEnd();
		}
		if (__isset.frenzyMultiplierPerKill)
		{
			field.Name = "frenzyMultiplierPerKill";
			field.Type = TType.Double;
			field.ID = 12;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(frenzyMultiplierPerKill);
			oprot.WriteFieldEnd();
		}
		if (__isset.minPowerUpDropTime)
		{
			field.Name = "minPowerUpDropTime";
			field.Type = TType.Double;
			field.ID = 13;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(minPowerUpDropTime);
			oprot.WriteFieldEnd();
		}
		if (__isset.maxPowerUpDropTime)
		{
			field.Name = "maxPowerUpDropTime";
			field.Type = TType.Double;
			field.ID = 14;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(maxPowerUpDropTime);
			oprot.WriteFieldEnd();
		}
		// Field 15 sits among the doubles but is an I32 on both sides, so its type here and in
		// Read must change together.
		if (__isset.enemiesMaxLevel)
		{
			field.Name = "enemiesMaxLevel";
			field.Type = TType.I32;
			field.ID = 15;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(enemiesMaxLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.enemiesEventPointsCurveMod)
		{
			field.Name = "enemiesEventPointsCurveMod";
			field.Type = TType.Double;
			field.ID = 16;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(enemiesEventPointsCurveMod);
			oprot.WriteFieldEnd();
		}
		// From id 17 to the end, every field is a string with the same null-and-flag test.
		if (crowdSfx != null && __isset.crowdSfx)
		{
			field.Name = "crowdSfx";
			field.Type = TType.String;
			field.ID = 17;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(crowdSfx);
			oprot.WriteFieldEnd();
		}
		if (crowdWaveStartSfx != null && __isset.crowdWaveStartSfx)
		{
			field.Name = "crowdWaveStartSfx";
			field.Type = TType.String;
			field.ID = 18;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(crowdWaveStartSfx);
			oprot.WriteFieldEnd();
		}
		if (crowdHeroDeathSfx != null && __isset.crowdHeroDeathSfx)
		{
			field.Name = "crowdHeroDeathSfx";
			field.Type = TType.String;
			field.ID = 19;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(crowdHeroDeathSfx);
			oprot.WriteFieldEnd();
		}
		if (crowdFrenzySfx != null && __isset.crowdFrenzySfx)
		{
			field.Name = "crowdFrenzySfx";
			field.Type = TType.String;
			field.ID = 20;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(crowdFrenzySfx);
			oprot.WriteFieldEnd();
		}
		if (towerRepairAssetId != null && __isset.towerRepairAssetId)
		{
			field.Name = "towerRepairAssetId";
			field.Type = TType.String;
			field.ID = 21;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerRepairAssetId);
			oprot.WriteFieldEnd();
		}
		if (towerActivationEffect != null && __isset.towerActivationEffect)
		{
			field.Name = "towerActivationEffect";
			field.Type = TType.String;
			field.ID = 22;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerActivationEffect);
			oprot.WriteFieldEnd();
		}
		if (towerDeactivationEffect != null && __isset.towerDeactivationEffect)
		{
			field.Name = "towerDeactivationEffect";
			field.Type = TType.String;
			field.ID = 23;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerDeactivationEffect);
			oprot.WriteFieldEnd();
		}
		if (dynamicTutorialGroupKey != null && __isset.dynamicTutorialGroupKey)
		{
			field.Name = "dynamicTutorialGroupKey";
			field.Type = TType.String;
			field.ID = 24;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(dynamicTutorialGroupKey);
			oprot.WriteFieldEnd();
		}
		if (dynamicTutorialFrenzy != null && __isset.dynamicTutorialFrenzy)
		{
			field.Name = "dynamicTutorialFrenzy";
			field.Type = TType.String;
			field.ID = 25;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(dynamicTutorialFrenzy);
			oprot.WriteFieldEnd();
		}
		if (dynamicTutorialDeathMark != null && __isset.dynamicTutorialDeathMark)
		{
			field.Name = "dynamicTutorialDeathMark";
			field.Type = TType.String;
			field.ID = 26;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(dynamicTutorialDeathMark);
			oprot.WriteFieldEnd();
		}
		if (dynamicTutorialMortar != null && __isset.dynamicTutorialMortar)
		{
			field.Name = "dynamicTutorialMortar";
			field.Type = TType.String;
			field.ID = 27;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(dynamicTutorialMortar);
			oprot.WriteFieldEnd();
		}
		// Field 28 is the last id. A new field needs a property, an Isset flag, a case in Read and
		// a block here before WriteFieldStop.
		if (eventMainRewardHowToGetHelpPageId != null && __isset.eventMainRewardHowToGetHelpPageId)
		{
			field.Name = "eventMainRewardHowToGetHelpPageId";
			field.Type = TType.String;
			field.ID = 28;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(eventMainRewardHowToGetHelpPageId);
			oprot.WriteFieldEnd();
		}
		// The stop marker ends the reader's loop, so it must come after the last field block.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// One flag per property, all false on a new instance because a struct's bools default to
	/// false. The setters are the only code here that raise them, and Read does so only by calling
	/// those setters.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool missionGateLS;
		public bool missionGateDS;
		public bool heroOfferEndTs;
		public bool heroReward;
		public bool arenaTicketCost;
		public bool arenaInitialScrapsAmount;
		public bool arenaInitialTimeLimit;
		public bool arenaSpecialWaveTimeLimit;
		public bool specialWaveEPValue;
		public bool frenzyPointsToActivate;
		public bool frenzyDuration;
		public bool frenzyMultiplierPerKill;
		public bool minPowerUpDropTime;
		public bool maxPowerUpDropTime;
		public bool enemiesMaxLevel;
		public bool enemiesEventPointsCurveMod;
		public bool crowdSfx;
		public bool crowdWaveStartSfx;
		public bool crowdHeroDeathSfx;
		public bool crowdFrenzySfx;
		public bool towerRepairAssetId;
		public bool towerActivationEffect;
		public bool towerDeactivationEffect;
		public bool dynamicTutorialGroupKey;
		public bool dynamicTutorialFrenzy;
		public bool dynamicTutorialDeathMark;
		public bool dynamicTutorialMortar;
		/// <summary>
		/// A new field needs its flag added here too, since both its setter and Write name it.
		/// </summary>
		public bool eventMainRewardHowToGetHelpPageId;
	}
}
