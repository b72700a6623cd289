/*
 * Holds the game-wide configuration record and moves it to and from a Thrift protocol. Numeric and
 * boolean members are public fields with no presence flag. Write emits them every time, and an
 * absent field reads as whatever the instance held, 0 or false on a fresh one. String members sit
 * behind properties whose setters raise a flag in __isset; Read assigns through them, and Write
 * emits a string only when it is non-null and flagged. Floats travel as doubles: Read narrows them
 * and Write widens them back.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Game-wide settings: limits, prices, delays, store and web addresses, and the assets shared by every
/// mission. Times are in seconds unless the name says otherwise; timestamps and rates in milliseconds.
/// </summary>
[Serializable]
public class GeneralConfigDM : TAbstractBase, TBase
{
	/// <summary>
	/// Each of these has a matching flag in Isset; read and write them through the properties so
	/// the flag stays in step with the value.
	/// </summary>
	private string _blockedTowerSpotAssetName;
	private string _firstTaskTutorial_RewardSetId;
	private string _iosStoreUrl;
	private string _androidStoreUrl;
	private string _amazonStoreUrl;
	private string _supportURL;
	private string _privacyPolicyURL;
	private string _termsOfUseURL;

	/// <summary>
	/// Plain fields like this one are filled only when their id arrives with the expected type;
	/// otherwise they keep what they held before Read.
	/// </summary>
	public int maxPlayerRank;
	public int maxHardCurrency;
	public int maxRelicsAmount;
	public int minNameLength;
	public int maxNameLength;
	/// <summary>
	/// Milliseconds for one point of mission energy to come back.
	/// </summary>
	public long missionEnergyReplenishRate;
	public int maxAutoRefillEnergy;
	public int maxPurchasableEnergy;
	public int heroSecondSlotPrice;
	public int heroThirdSlotPrice;
	public int taskUnlockPlayerRank;
	/// <summary>
	/// This float and the other floats arrive as Double under ids 12 to 15, 18 and 19, and are cast
	/// to float. Digits beyond float precision are lost, so a wire value of 0.1 is later written
	/// back as 0.100000001490116.
	/// </summary>
	public float additionalWaveSpeedUpTime;
	public float defaultSpawnMaxDistanceFromCaster;
	public float arenaSniperSecsBeforeRunAway;
	public float arenaSniperRunAwayDurationSecs;
	/// <summary>
	/// Written always, unlike blockedTowerSpotAssetName, which is written only when it is flagged
	/// and non-null.
	/// </summary>
	public int blockedTowerSpotBundleId;
	public float inboxRefreshInterval;
	public float promoBannerRotationDelay;
	public int maxRateThisAppIntents;
	/// <summary>
	/// Milliseconds before the same friend may be asked again.
	/// </summary>
	public long facebookResendDelayTime;
	public long energyAndReinforcementsFbObjectId;
	/// <summary>
	/// Set only when id 23 arrives as Bool; otherwise it stays false on a fresh instance.
	/// </summary>
	public bool enableGameCredits;
	public int ftupDurationInHours;

	/// <summary>
	/// A struct held by value, so all its flags are false on a fresh instance; a caller may clear
	/// one directly to drop a string from Write.
	/// </summary>
	public GeneralConfigDM.Isset __isset;

	public GeneralConfigDM()
	{
	}

	/// <summary>
	/// The getter never consults the flag, so a non-null value is left unwritten only if its flag
	/// was cleared by hand.
	/// </summary>
	public string blockedTowerSpotAssetName
	{
		get
		{
			return _blockedTowerSpotAssetName;
		}
		set
		{
			// The flag is raised before storing, even for null; Write's null check then keeps a
			// null value off the wire.
			__isset.blockedTowerSpotAssetName = true;
			_blockedTowerSpotAssetName = value;
		}
	}

	public string firstTaskTutorial_RewardSetId
	{
		get
		{
			return _firstTaskTutorial_RewardSetId;
		}
		set
		{
			__isset.firstTaskTutorial_RewardSetId = true;
			_firstTaskTutorial_RewardSetId = value;
		}
	}

	public string iosStoreUrl
	{
		get
		{
			return _iosStoreUrl;
		}
		set
		{
			__isset.iosStoreUrl = true;
			_iosStoreUrl = value;
		}
	}

	public string androidStoreUrl
	{
		get
		{
			return _androidStoreUrl;
		}
		set
		{
			__isset.androidStoreUrl = true;
			_androidStoreUrl = value;
		}
	}

	public string amazonStoreUrl
	{
		get
		{
			return _amazonStoreUrl;
		}
		set
		{
			__isset.amazonStoreUrl = true;
			_amazonStoreUrl = value;
		}
	}

	public string supportURL
	{
		get
		{
			return _supportURL;
		}
		set
		{
			__isset.supportURL = true;
			_supportURL = value;
		}
	}

	public string privacyPolicyURL
	{
		get
		{
			return _privacyPolicyURL;
		}
		set
		{
			__isset.privacyPolicyURL = true;
			_privacyPolicyURL = value;
		}
	}

	public string termsOfUseURL
	{
		get
		{
			return _termsOfUseURL;
		}
		set
		{
			__isset.termsOfUseURL = true;
			_termsOfUseURL = value;
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// No field is cleared first, so calling Read on a populated instance merges the incoming
		// fields over it.
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			// Cases follow the wire ids, which do not match the declaration order above: the
			// strings sit at 16, 25 and 31 to 36 among the numeric ids.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.I32)
					{
						maxPlayerRank = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						maxHardCurrency = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						maxRelicsAmount = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						minNameLength = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						maxNameLength = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I64)
					{
						// At 300000, one point returns every five minutes, so twelve points take
						// an hour.
						missionEnergyReplenishRate = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						maxAutoRefillEnergy = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.I32)
					{
						maxPurchasableEnergy = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.I32)
					{
						heroSecondSlotPrice = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.I32)
					{
						heroThirdSlotPrice = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.I32)
					{
						taskUnlockPlayerRank = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.Double)
					{
						// An explicit double-to-float cast turns a value beyond float range into
						// infinity instead of failing.
						additionalWaveSpeedUpTime = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.Double)
					{
						defaultSpawnMaxDistanceFromCaster = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 14:
					if (field.Type == TType.Double)
					{
						arenaSniperSecsBeforeRunAway = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 15:
					if (field.Type == TType.Double)
					{
						arenaSniperRunAwayDurationSecs = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 16:
					if (field.Type == TType.String)
					{
						blockedTowerSpotAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 17:
					if (field.Type == TType.I32)
					{
						blockedTowerSpotBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 18:
					if (field.Type == TType.Double)
					{
						inboxRefreshInterval = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 19:
					if (field.Type == TType.Double)
					{
						promoBannerRotationDelay = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 20:
					if (field.Type == TType.I32)
					{
						maxRateThisAppIntents = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 21:
					if (field.Type == TType.I64)
					{
						// A value of 86400000 keeps the same friend from being asked again for one
						// day.
						facebookResendDelayTime = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 22:
					if (field.Type == TType.I64)
					{
						energyAndReinforcementsFbObjectId = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 23:
					if (field.Type == TType.Bool)
					{
						enableGameCredits = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 25:
					if (field.Type == TType.String)
					{
						firstTaskTutorial_RewardSetId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 26:
					if (field.Type == TType.I32)
					{
						ftupDurationInHours = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// The six address strings use ids 31 to 36, and each assignment goes through its
				// setter and raises the flag.
				case 31:
					if (field.Type == TType.String)
					{
						iosStoreUrl = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 32:
					if (field.Type == TType.String)
					{
						androidStoreUrl = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 33:
					if (field.Type == TType.String)
					{
						amazonStoreUrl = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 34:
					if (field.Type == TType.String)
					{
						supportURL = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 35:
					if (field.Type == TType.String)
					{
						privacyPolicyURL = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 36:
					if (field.Type == TType.String)
					{
						termsOfUseURL = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// This also catches the unused ids 24 and 27 to 30, and any field not listed here,
				// skipping its whole value whatever its type.
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			// Called for every field, skipped ones included, so each header read is closed before
			// the next.
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		// WriteStructEnd at the end closes this struct; Read mirrors the pair with ReadStructBegin
		// and ReadStructEnd.
		TStruct struc = new TStruct("GeneralConfigDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused. Each block overwrites Name, Type and ID before WriteFieldBegin, so
		// a block that set only some of them would carry over stale values.
		TField field = new TField();
		field.Name = "maxPlayerRank";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxPlayerRank);
		oprot.WriteFieldEnd();
		field.Name = "maxHardCurrency";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxHardCurrency);
		oprot.WriteFieldEnd();
		field.Name = "maxRelicsAmount";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxRelicsAmount);
		oprot.WriteFieldEnd();
		field.Name = "minNameLength";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(minNameLength);
		oprot.WriteFieldEnd();
		field.Name = "maxNameLength";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxNameLength);
		oprot.WriteFieldEnd();
		field.Name = "missionEnergyReplenishRate";
		field.Type = TType.I64;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(missionEnergyReplenishRate);
		oprot.WriteFieldEnd();
		field.Name = "maxAutoRefillEnergy";
		field.Type = TType.I32;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxAutoRefillEnergy);
		oprot.WriteFieldEnd();
		field.Name = "maxPurchasableEnergy";
		field.Type = TType.I32;
		field.ID = 8;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxPurchasableEnergy);
		oprot.WriteFieldEnd();
		field.Name = "heroSecondSlotPrice";
		field.Type = TType.I32;
		field.ID = 9;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(heroSecondSlotPrice);
		oprot.WriteFieldEnd();
		field.Name = "heroThirdSlotPrice";
		field.Type = TType.I32;
		field.ID = 10;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(heroThirdSlotPrice);
		oprot.WriteFieldEnd();
		field.Name = "taskUnlockPlayerRank";
		field.Type = TType.I32;
		field.ID = 11;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(taskUnlockPlayerRank);
		oprot.WriteFieldEnd();
		field.Name = "additionalWaveSpeedUpTime";
		field.Type = TType.Double;
		field.ID = 12;
		oprot.WriteFieldBegin(field);
		// The float widens to double without loss here, but it already lost precision when Read
		// narrowed it. The round trip therefore yields the float's value, not the original double.
		oprot.WriteDouble(additionalWaveSpeedUpTime);
		oprot.WriteFieldEnd();
		field.Name = "defaultSpawnMaxDistanceFromCaster";
		field.Type = TType.Double;
		field.ID = 13;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(defaultSpawnMaxDistanceFromCaster);
		oprot.WriteFieldEnd();
		field.Name = "arenaSniperSecsBeforeRunAway";
		field.Type = TType.Double;
		field.ID = 14;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(arenaSniperSecsBeforeRunAway);
		oprot.WriteFieldEnd();
		field.Name = "arenaSniperRunAwayDurationSecs";
		field.Type = TType.Double;
		field.ID = 15;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(arenaSniperRunAwayDurationSecs);
		oprot.WriteFieldEnd();
		// When this is skipped, the next field written is 17, so the receiver sees no id 16 and
		// keeps its own value.
		if (blockedTowerSpotAssetName != null && __isset.blockedTowerSpotAssetName)
		{
			field.Name = "blockedTowerSpotAssetName";
			field.Type = TType.String;
			field.ID = 16;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(blockedTowerSpotAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "blockedTowerSpotBundleId";
		field.Type = TType.I32;
		field.ID = 17;
		oprot.WriteFieldBegin(field);
		// Written even when the asset name above was left out, so the two can arrive
		// independently.
		oprot.WriteI32(blockedTowerSpotBundleId);
		oprot.WriteFieldEnd();
		field.Name = "inboxRefreshInterval";
		field.Type = TType.Double;
		field.ID = 18;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(inboxRefreshInterval);
		oprot.WriteFieldEnd();
		field.Name = "promoBannerRotationDelay";
		field.Type = TType.Double;
		field.ID = 19;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(promoBannerRotationDelay);
		oprot.WriteFieldEnd();
		field.Name = "maxRateThisAppIntents";
		field.Type = TType.I32;
		field.ID = 20;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxRateThisAppIntents);
		oprot.WriteFieldEnd();
		field.Name = "facebookResendDelayTime";
		field.Type = TType.I64;
		field.ID = 21;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(facebookResendDelayTime);
		oprot.WriteFieldEnd();
		field.Name = "energyAndReinforcementsFbObjectId";
		field.Type = TType.I64;
		field.ID = 22;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(energyAndReinforcementsFbObjectId);
		oprot.WriteFieldEnd();
		field.Name = "enableGameCredits";
		field.Type = TType.Bool;
		field.ID = 23;
		oprot.WriteFieldBegin(field);
		// False is written too, not left out.
		oprot.WriteBool(enableGameCredits);
		oprot.WriteFieldEnd();
		// Id 24 is never written: the output goes from 23 to 25 or, when this string is left out,
		// straight to 26.
		if (firstTaskTutorial_RewardSetId != null && __isset.firstTaskTutorial_RewardSetId)
		{
			field.Name = "firstTaskTutorial_RewardSetId";
			field.Type = TType.String;
			field.ID = 25;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(firstTaskTutorial_RewardSetId);
			oprot.WriteFieldEnd();
		}
		field.Name = "ftupDurationInHours";
		field.Type = TType.I32;
		field.ID = 26;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(ftupDurationInHours);
		oprot.WriteFieldEnd();
		// The address strings close the struct, each only when non-null and flagged; a config read
		// without any of them writes none back.
		if (iosStoreUrl != null && __isset.iosStoreUrl)
		{
			field.Name = "iosStoreUrl";
			field.Type = TType.String;
			field.ID = 31;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(iosStoreUrl);
			oprot.WriteFieldEnd();
		}
		if (androidStoreUrl != null && __isset.androidStoreUrl)
		{
			field.Name = "androidStoreUrl";
			field.Type = TType.String;
			field.ID = 32;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(androidStoreUrl);
			oprot.WriteFieldEnd();
		}
		if (amazonStoreUrl != null && __isset.amazonStoreUrl)
		{
			field.Name = "amazonStoreUrl";
			field.Type = TType.String;
			field.ID = 33;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(amazonStoreUrl);
			oprot.WriteFieldEnd();
		}
		if (supportURL != null && __isset.supportURL)
		{
			field.Name = "supportURL";
			field.Type = TType.String;
			field.ID = 34;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(supportURL);
			oprot.WriteFieldEnd();
		}
		if (privacyPolicyURL != null && __isset.privacyPolicyURL)
		{
			field.Name = "privacyPolicyURL";
			field.Type = TType.String;
			field.ID = 35;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(privacyPolicyURL);
			oprot.WriteFieldEnd();
		}
		if (termsOfUseURL != null && __isset.termsOfUseURL)
		{
			field.Name = "termsOfUseURL";
			field.Type = TType.String;
			field.ID = 36;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(termsOfUseURL);
			oprot.WriteFieldEnd();
		}
		// Written even when every optional string was left out, since it ends the receiver's read
		// loop.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// One flag per string member, in the same order as the backing fields; numeric members have
	/// none.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool blockedTowerSpotAssetName;
		public bool firstTaskTutorial_RewardSetId;
		public bool iosStoreUrl;
		public bool androidStoreUrl;
		public bool amazonStoreUrl;
		public bool supportURL;
		public bool privacyPolicyURL;
		public bool termsOfUseURL;
	}
}
