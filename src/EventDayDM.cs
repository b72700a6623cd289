using System;
using Thrift.Protocol;

/// <summary>
/// One day of an event. The days of an event are played in order; SWTDEventManager numbers them
/// (dayIndex, from 1) and gives each its time window when the event is set up.
/// </summary>
[Serializable]
public class EventDayDM : TAbstractBase, TBase
{
	private string _id;
	private string _eventId;
	private int _order;

	public Isset __isset;

	public EventDayDM()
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

	public string eventId
	{
		get
		{
			return _eventId;
		}
		set
		{
			__isset.eventId = true;
			_eventId = value;
		}
	}

	public int order
	{
		get
		{
			return _order;
		}
		set
		{
			__isset.order = true;
			_order = value;
		}
	}

	/// <summary>
	/// 1 for the event's first day; 0 until SWTDEventManager numbers the days.
	/// </summary>
	public int dayIndex
	{
		get
		{
			return _dayIndex;
		}
	}

	/// <summary>
	/// Server time, in milliseconds, at which the day starts.
	/// </summary>
	public long startTs
	{
		get
		{
			return _startTs;
		}
	}

	/// <summary>
	/// Server time, in milliseconds, at which the day ends; the next day starts then.
	/// </summary>
	public long endTs
	{
		get
		{
			return _endTs;
		}
	}

	private int _dayIndex;
	private long _startTs;
	private long _endTs;

	public void SetDayIndex(int dayIndex)
	{
		_dayIndex = dayIndex;
	}

	public void SetStartTimeTs(long startTs)
	{
		_startTs = startTs;
	}

	public void SetEndTimeTs(long endTs)
	{
		_endTs = endTs;
	}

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
					if (field.Type == TType.String)
					{
						eventId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						order = iprot.ReadI32();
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

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("EventDayDM");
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
		if (eventId != null && __isset.eventId)
		{
			field.Name = "eventId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(eventId);
			oprot.WriteFieldEnd();
		}
		if (__isset.order)
		{
			field.Name = "order";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(order);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool eventId;
		public bool order;
	}
}
