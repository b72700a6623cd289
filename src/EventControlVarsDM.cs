/*
 * Holds the tuning values of the challenge events and moves them to and from a Thrift protocol.
 * Each property setter raises the matching flag in __isset, so the flags record which values were
 * assigned, whether by Read or by other code. Read stores only the fields whose id and wire type
 * both match and leaves every other member as it was. Write then emits, in id order 1 to 9, the
 * numeric values whose flag is set and the strings whose flag is set and which are not null.
 * Fields missing from the input stay unflagged and are therefore not written back.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Tuning of the challenge events: the missions that gate them, the hero offered and rewarded,
/// the tower level handicap of easy and hard challenges, the points of the special wave and the
/// help page of the main reward.
/// </summary>
[Serializable]
public class EventControlVarsDM : TAbstractBase, TBase
{
	private string _missionGateLS;
	private string _missionGateDS;
	private string _heroOffer;
	private long _heroOfferEndTs;
	private string _heroReward;
	private int _easyChallengeTowerLevelDiff;
	private int _hardChallengeTowerLevelDiff;
	private int _specialWaveEPValue;
	private string _eventMainRewardHowToGetHelpPageId;

	/// <summary>
	/// Isset is a struct held in a field, not a property, so the setters change its flags in place
	/// rather than on a copy. No code in this class clears a flag once it is set.
	/// </summary>
	public Isset __isset;

	public EventControlVarsDM()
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

	public string heroOffer
	{
		get
		{
			return _heroOffer;
		}
		set
		{
			__isset.heroOffer = true;
			_heroOffer = value;
		}
	}

	/// <summary>
	/// Unlike the string members, this long has no null state. Only its flag decides whether Write
	/// emits it, so a 0 that was assigned is written while a default 0 that was never assigned is
	/// not.
	/// </summary>
	public long heroOfferEndTs
	{
		get
		{
			return _heroOfferEndTs;
		}
		set
		{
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

	/// <summary>
	/// A plain int that defaults to 0. If the input lacks field 6, the value stays 0 and its flag
	/// stays clear, which a caller can tell apart from a 0 the server actually sent.
	/// </summary>
	public int easyChallengeTowerLevelDiff
	{
		get
		{
			return _easyChallengeTowerLevelDiff;
		}
		set
		{
			__isset.easyChallengeTowerLevelDiff = true;
			_easyChallengeTowerLevelDiff = value;
		}
	}

	public int hardChallengeTowerLevelDiff
	{
		get
		{
			return _hardChallengeTowerLevelDiff;
		}
		set
		{
			__isset.hardChallengeTowerLevelDiff = true;
			_hardChallengeTowerLevelDiff = value;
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

	/// <summary>
	/// Reads fields until the Stop marker, in whatever order they arrive. A field is stored only
	/// when both its id and its wire type match. Otherwise TProtocolUtil.Skip consumes the value so
	/// that the next field header is read from the right place.
	/// </summary>
	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			// Stop ends the field list, so the loop breaks before any dispatch by id.
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						missionGateLS = iprot.ReadString();
					}
					else
					{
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
					if (field.Type == TType.String)
					{
						heroOffer = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					// Field 4 must arrive as I64; a value of any other type, an I32 included, is
					// skipped rather than widened.
					if (field.Type == TType.I64)
					{
						heroOfferEndTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						heroReward = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						easyChallengeTowerLevelDiff = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						hardChallengeTowerLevelDiff = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.I32)
					{
						specialWaveEPValue = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.String)
					{
						eventMainRewardHowToGetHelpPageId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Ids outside 1 to 9 are skipped whole, whatever their type, so extra fields in
				// the input do not stop the read.
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			// Runs for stored and skipped fields alike, pairing each ReadFieldBegin.
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Writes the present fields in id order and ends with a Stop marker. One TField object serves
	/// every header, and each block overwrites its name, type and id before WriteFieldBegin. A
	/// string whose flag is set but which was assigned null is left out, so a reader sees it as
	/// absent rather than empty.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("EventControlVarsDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (missionGateLS != null && __isset.missionGateLS)
		{
			field.Name = "missionGateLS";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionGateLS);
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
		if (heroOffer != null && __isset.heroOffer)
		{
			field.Name = "heroOffer";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(heroOffer);
			oprot.WriteFieldEnd();
		}
		// No null test here because a long cannot be null; the flag alone decides.
		if (__isset.heroOfferEndTs)
		{
			field.Name = "heroOfferEndTs";
			field.Type = TType.I64;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(heroOfferEndTs);
			oprot.WriteFieldEnd();
		}
		if (heroReward != null && __isset.heroReward)
		{
			field.Name = "heroReward";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(heroReward);
			oprot.WriteFieldEnd();
		}
		// The two level differences and the wave value follow the same rule as the timestamp: they
		// are written whenever flagged, including when the flagged value is 0 or negative.
		if (__isset.easyChallengeTowerLevelDiff)
		{
			field.Name = "easyChallengeTowerLevelDiff";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(easyChallengeTowerLevelDiff);
			oprot.WriteFieldEnd();
		}
		if (__isset.hardChallengeTowerLevelDiff)
		{
			field.Name = "hardChallengeTowerLevelDiff";
			field.Type = TType.I32;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(hardChallengeTowerLevelDiff);
			oprot.WriteFieldEnd();
		}
		if (__isset.specialWaveEPValue)
		{
			field.Name = "specialWaveEPValue";
			field.Type = TType.I32;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(specialWaveEPValue);
			oprot.WriteFieldEnd();
		}
		if (eventMainRewardHowToGetHelpPageId != null && __isset.eventMainRewardHowToGetHelpPageId)
		{
			field.Name = "eventMainRewardHowToGetHelpPageId";
			field.Type = TType.String;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(eventMainRewardHowToGetHelpPageId);
			oprot.WriteFieldEnd();
		}
		// The Stop marker is what ends a reader's field loop, as in Read above; without it the
		// reader would take the following bytes as another field header.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool missionGateLS;
		public bool missionGateDS;
		public bool heroOffer;
		public bool heroOfferEndTs;
		public bool heroReward;
		public bool easyChallengeTowerLevelDiff;
		public bool hardChallengeTowerLevelDiff;
		public bool specialWaveEPValue;
		public bool eventMainRewardHowToGetHelpPageId;
	}
}
