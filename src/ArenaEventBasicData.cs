/*
 * Holds a player's arena event state as a Thrift struct: a day string, two integers and a nested
 * HeroDecks struct. Read fills the fields by ID and parses the nested decks through
 * HeroDecks.Read. Write sends each field only when its __isset flag is raised, and for the string
 * and the decks only when the reference is also non-null. Callers must assign through the
 * properties to have values sent.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The player's state in the running arena event: the day, the bracket (a Bracket value), the best
/// points of the day and the decks the arena is played with.
/// </summary>
[Serializable]
public class ArenaEventBasicData : TAbstractBase, TBase
{
	private string _dayId;
	/// <summary>
	/// A plain int on the wire. Nothing here checks its range, so any 32-bit value read is stored
	/// as is.
	/// </summary>
	private int _currentBracket;
	private int _maxDailyEventPoints;
	private HeroDecks _decks;

	/// <summary>
	/// Flags follow the setters only. Read never lowers them, and assigning null to dayId or decks
	/// raises the flag even though Write will skip the field.
	/// </summary>
	public Isset __isset;

	public ArenaEventBasicData()
	{
	}

	public string dayId
	{
		get
		{
			return _dayId;
		}
		set
		{
			__isset.dayId = true;
			_dayId = value;
		}
	}

	public int currentBracket
	{
		get
		{
			return _currentBracket;
		}
		set
		{
			__isset.currentBracket = true;
			_currentBracket = value;
		}
	}

	public int maxDailyEventPoints
	{
		get
		{
			return _maxDailyEventPoints;
		}
		set
		{
			__isset.maxDailyEventPoints = true;
			_maxDailyEventPoints = value;
		}
	}

	public HeroDecks decks
	{
		get
		{
			return _decks;
		}
		set
		{
			__isset.decks = true;
			_decks = value;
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
					// A dayId sent with any type other than string is skipped whole, leaving the
					// previous dayId and its flag unchanged.
					if (field.Type == TType.String)
					{
						dayId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						currentBracket = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						maxDailyEventPoints = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Struct)
					{
						// A fresh HeroDecks is filled by its own Read before being assigned, so
						// the existing decks object is replaced, not updated in place.
						HeroDecks _struct1 = new HeroDecks();
						_struct1.Read(iprot);
						decks = _struct1;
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
		TStruct struc = new TStruct("ArenaEventBasicData");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// The null check covers the case where the flag was raised by assigning null.
		if (dayId != null && __isset.dayId)
		{
			field.Name = "dayId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(dayId);
			oprot.WriteFieldEnd();
		}
		if (__isset.currentBracket)
		{
			field.Name = "currentBracket";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(currentBracket);
			oprot.WriteFieldEnd();
		}
		if (__isset.maxDailyEventPoints)
		{
			field.Name = "maxDailyEventPoints";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(maxDailyEventPoints);
			oprot.WriteFieldEnd();
		}
		// The nested struct writes its own fields and Stop marker between this field's begin and
		// end.
		if (decks != null && __isset.decks)
		{
			field.Name = "decks";
			field.Type = TType.Struct;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			decks.Write(oprot);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool dayId;
		public bool currentBracket;
		public bool maxDailyEventPoints;
		public bool decks;
	}
}
