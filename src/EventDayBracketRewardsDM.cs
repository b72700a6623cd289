/*
 * Carries the reward tiers of one bracket for one event day and converts them to and from a Thrift
 * protocol. Setters raise the __isset flags. Read fills the day id, the bracket and the tier array
 * by field id, and each tier is parsed by EventDayBracketRewardsTierDM.Read. Write emits fields 1
 * to 3 in order, writing the tiers through EventDayBracketRewardsTierDM.Write, and skips any
 * member that is unset or null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The reward tiers of one bracket on one event day.
/// </summary>
[Serializable]
public class EventDayBracketRewardsDM : TAbstractBase, TBase
{
	private string _eventDayId;
	private Bracket _bracket;
	private EventDayBracketRewardsTierDM[] _eventDayBracketRewardsTiersDM;

	public Isset __isset;

	public EventDayBracketRewardsDM()
	{
	}

	public string eventDayId
	{
		get
		{
			return _eventDayId;
		}
		set
		{
			__isset.eventDayId = true;
			_eventDayId = value;
		}
	}

	public Bracket bracket
	{
		get
		{
			return _bracket;
		}
		set
		{
			__isset.bracket = true;
			_bracket = value;
		}
	}

	public EventDayBracketRewardsTierDM[] eventDayBracketRewardsTiersDM
	{
		get
		{
			return _eventDayBracketRewardsTiersDM;
		}
		set
		{
			__isset.eventDayBracketRewardsTiersDM = true;
			_eventDayBracketRewardsTiersDM = value;
		}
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
						eventDayId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						// The cast accepts any 32-bit number, including one that names no Bracket
						// member, and it is not checked here.
						bracket = (Bracket)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.List)
					{
						// The array is sized from the count in the list header before any element
						// is read. A count of 0 gives an empty array, which still counts as set.
						TList _list1 = iprot.ReadListBegin();
						EventDayBracketRewardsTierDM[] _coll4 = new EventDayBracketRewardsTierDM[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							EventDayBracketRewardsTierDM _elem3 = new EventDayBracketRewardsTierDM();
							// Each tier reads its own nested struct up to that struct's Stop
							// marker before the next tier begins.
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						eventDayBracketRewardsTiersDM = _coll4;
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
		TStruct struc = new TStruct("EventDayBracketRewardsDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (eventDayId != null && __isset.eventDayId)
		{
			field.Name = "eventDayId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(eventDayId);
			oprot.WriteFieldEnd();
		}
		// The bracket is an enum value and never null, so only its flag is tested; it is sent as
		// its underlying int.
		if (__isset.bracket)
		{
			field.Name = "bracket";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)bracket);
			oprot.WriteFieldEnd();
		}
		if (eventDayBracketRewardsTiersDM != null && __isset.eventDayBracketRewardsTiersDM)
		{
			field.Name = "eventDayBracketRewardsTiersDM";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			// The header declares Struct elements and the array length. Every entry must be
			// non-null, because Write is called on each one in turn.
			oprot.WriteListBegin(new TList(TType.Struct, eventDayBracketRewardsTiersDM.Length));
			foreach (EventDayBracketRewardsTierDM _iter5 in eventDayBracketRewardsTiersDM)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool eventDayId;
		public bool bracket;
		public bool eventDayBracketRewardsTiersDM;
	}
}
