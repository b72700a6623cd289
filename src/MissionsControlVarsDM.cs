/*
 * Holds mission and raid settings and moves them to and from a Thrift protocol. Read walks the
 * incoming fields by id until the Stop marker and stores each one whose wire type matches. Write
 * emits them back in id order. The two currency-id strings go through properties that raise flags
 * in __isset, and Write checks those flags together with a null test. All other fields are written
 * every time, and the durations travel as doubles but are held as floats.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Mission-wide settings: difficulty cap, the missions that unlock the second and third champion slots on
/// each side, raid rules and wave timing (seconds).
/// </summary>
[Serializable]
public class MissionsControlVarsDM : TAbstractBase, TBase
{
	/// <summary>
	/// Assign through missionRaid_CurrencyId rather than here; a direct assignment leaves the
	/// __isset flag false, so Write would omit the value.
	/// </summary>
	private string _missionRaid_CurrencyId;
	private string _missionRaidRefresh_CurrencyId;

	public int maxDifficultyLevel;
	public int maxCoinsPerEarlyWave;
	/// <summary>
	/// Held as float but sent as Double (id 7); reading narrows the double, so a value like 0.1
	/// comes back as the nearest float.
	/// </summary>
	public float wavePreviewDuration;
	public float noticeSubwaveNotificationDuration;
	public int missionRaidRefreshCurrencyAmount;
	/// <summary>
	/// Sent as I64 under id 12; a value arriving as I32 does not match and is skipped, leaving this
	/// field unchanged.
	/// </summary>
	public long missionRaidPeriodInHours;
	public int requiredPlayerRankForRaid;
	public int requiredPlayerRankForMultipleRaid;
	public int ticketsUsedPerMultipleRaid;

	/// <summary>
	/// Only the two string members have flags here, so a zero in a plain field looks the same
	/// whether it was sent or never arrived.
	/// </summary>
	public MissionsControlVarsDM.Isset __isset;

	public MissionsControlVarsDM()
	{
	}

	public string missionRaid_CurrencyId
	{
		get
		{
			return _missionRaid_CurrencyId;
		}
		set
		{
			// The flag is raised before the assignment and whatever the value, so setting null
			// still marks the member as set; Write's null test then keeps it off the wire.
			__isset.missionRaid_CurrencyId = true;
			_missionRaid_CurrencyId = value;
		}
	}

	public string missionRaidRefresh_CurrencyId
	{
		get
		{
			return _missionRaidRefresh_CurrencyId;
		}
		set
		{
			__isset.missionRaidRefresh_CurrencyId = true;
			_missionRaidRefresh_CurrencyId = value;
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Exits only at Stop; a stream without the marker keeps the loop reading.
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			// Ids 2 to 5 and any id above 15 fall to default and are skipped without touching any
			// member.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.I32)
					{
						maxDifficultyLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						maxCoinsPerEarlyWave = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.Double)
					{
						// A double outside float range becomes infinity after this cast.
						wavePreviewDuration = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.Double)
					{
						noticeSubwaveNotificationDuration = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.String)
					{
						// Goes through the property, so the __isset flag is raised and Write will
						// send the value back.
						missionRaid_CurrencyId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.String)
					{
						missionRaidRefresh_CurrencyId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.I32)
					{
						missionRaidRefreshCurrencyAmount = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.I64)
					{
						missionRaidPeriodInHours = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.I32)
					{
						requiredPlayerRankForRaid = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 14:
					if (field.Type == TType.I32)
					{
						requiredPlayerRankForMultipleRaid = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 15:
					if (field.Type == TType.I32)
					{
						ticketsUsedPerMultipleRaid = iprot.ReadI32();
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
			// Called after every field, including skipped ones, to keep the protocol's field
			// framing balanced.
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("MissionsControlVarsDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused; each block sets Name, Type and ID again before WriteFieldBegin, so
		// this order of assignments must be kept.
		TField field = new TField();
		field.Name = "maxDifficultyLevel";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxDifficultyLevel);
		oprot.WriteFieldEnd();
		field.Name = "maxCoinsPerEarlyWave";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxCoinsPerEarlyWave);
		oprot.WriteFieldEnd();
		field.Name = "wavePreviewDuration";
		field.Type = TType.Double;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		// The float widens to double exactly, so a read-then-write round trip keeps the float
		// value.
		oprot.WriteDouble(wavePreviewDuration);
		oprot.WriteFieldEnd();
		field.Name = "noticeSubwaveNotificationDuration";
		field.Type = TType.Double;
		field.ID = 8;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(noticeSubwaveNotificationDuration);
		oprot.WriteFieldEnd();
		// Both tests are needed: a member that was set and then cleared to null fails the first,
		// and one never assigned fails both.
		if (missionRaid_CurrencyId != null && __isset.missionRaid_CurrencyId)
		{
			field.Name = "missionRaid_CurrencyId";
			field.Type = TType.String;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionRaid_CurrencyId);
			oprot.WriteFieldEnd();
		}
		if (missionRaidRefresh_CurrencyId != null && __isset.missionRaidRefresh_CurrencyId)
		{
			field.Name = "missionRaidRefresh_CurrencyId";
			field.Type = TType.String;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionRaidRefresh_CurrencyId);
			oprot.WriteFieldEnd();
		}
		field.Name = "missionRaidRefreshCurrencyAmount";
		field.Type = TType.I32;
		field.ID = 11;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(missionRaidRefreshCurrencyAmount);
		oprot.WriteFieldEnd();
		field.Name = "missionRaidPeriodInHours";
		field.Type = TType.I64;
		field.ID = 12;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(missionRaidPeriodInHours);
		oprot.WriteFieldEnd();
		field.Name = "requiredPlayerRankForRaid";
		field.Type = TType.I32;
		field.ID = 13;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(requiredPlayerRankForRaid);
		oprot.WriteFieldEnd();
		field.Name = "requiredPlayerRankForMultipleRaid";
		field.Type = TType.I32;
		field.ID = 14;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(requiredPlayerRankForMultipleRaid);
		oprot.WriteFieldEnd();
		field.Name = "ticketsUsedPerMultipleRaid";
		field.Type = TType.I32;
		field.ID = 15;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(ticketsUsedPerMultipleRaid);
		oprot.WriteFieldEnd();
		// The Stop marker ends the struct; Read on the receiving side depends on it to leave its
		// loop.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Being a struct, Isset starts with both flags false in every new instance.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool missionRaid_CurrencyId;
		public bool missionRaidRefresh_CurrencyId;
	}
}
