using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A live event (challenge or arena): its type, its currencies, and its time window in server time
/// (milliseconds), split into days of dayDurationSeconds.
/// </summary>
[Serializable]
public class SWTDEventDM : TAbstractBase, TBase
{
	private string _id;
	private string _free_CurrencyId;
	private string _paid_CurrencyId;

	public SWTDEventType sWTDEventType;
	public long startTimeTs;
	public long endTimeTs;
	public long dayDurationSeconds;

	public SWTDEventDM.Isset __isset;

	public SWTDEventDM()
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

	public string free_CurrencyId
	{
		get
		{
			return _free_CurrencyId;
		}
		set
		{
			__isset.free_CurrencyId = true;
			_free_CurrencyId = value;
		}
	}

	public string paid_CurrencyId
	{
		get
		{
			return _paid_CurrencyId;
		}
		set
		{
			__isset.paid_CurrencyId = true;
			_paid_CurrencyId = value;
		}
	}

	public string name
	{
		get
		{
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	/// <summary>
	/// Coming soon before the start, active from the start up to (not including) the end, ended
	/// from then on; an end of 0 or less never ends.
	/// </summary>
	public SWTDEventState state
	{
		get
		{
			long now = TimeUtility.ServerTs;
			if (now < startTimeTs)
			{
				return SWTDEventState.COMING_SOON;
			}
			if (endTimeTs > 0 && now >= endTimeTs)
			{
				return SWTDEventState.ENDED;
			}
			return SWTDEventState.ACTIVE;
		}
	}

	/// <summary>
	/// The event's last day: of the days (arena days for an arena) whose eventId is this event's,
	/// the one with the highest order. Null when the event has no days.
	/// </summary>
	public EventDayDM GetLastDayDm()
	{
		ClientDataModel dataModel = ClientDataModel.current;
		if (dataModel == null)
		{
			return null;
		}
		Dictionary<string, EventDayDM> days = sWTDEventType == SWTDEventType.ARENA ? dataModel.arenaEventDaysDM : dataModel.eventDaysDM;
		if (days == null)
		{
			return null;
		}
		EventDayDM lastDay = null;
		foreach (EventDayDM day in days.Values)
		{
			if (day.eventId == id && (lastDay == null || day.order > lastDay.order))
			{
				lastDay = day;
			}
		}
		return lastDay;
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
						sWTDEventType = (SWTDEventType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I64)
					{
						startTimeTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I64)
					{
						endTimeTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I64)
					{
						dayDurationSeconds = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.String)
					{
						free_CurrencyId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						paid_CurrencyId = iprot.ReadString();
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
		TStruct struc = new TStruct("SWTDEventDM");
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
		field.Name = "sWTDEventType";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)sWTDEventType);
		oprot.WriteFieldEnd();
		field.Name = "startTimeTs";
		field.Type = TType.I64;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(startTimeTs);
		oprot.WriteFieldEnd();
		field.Name = "endTimeTs";
		field.Type = TType.I64;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(endTimeTs);
		oprot.WriteFieldEnd();
		field.Name = "dayDurationSeconds";
		field.Type = TType.I64;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(dayDurationSeconds);
		oprot.WriteFieldEnd();
		if (free_CurrencyId != null && __isset.free_CurrencyId)
		{
			field.Name = "free_CurrencyId";
			field.Type = TType.String;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(free_CurrencyId);
			oprot.WriteFieldEnd();
		}
		if (paid_CurrencyId != null && __isset.paid_CurrencyId)
		{
			field.Name = "paid_CurrencyId";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(paid_CurrencyId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool free_CurrencyId;
		public bool paid_CurrencyId;
	}
}
