/*
 * Holds one accelerator record and moves it to and from Thrift. Read fills the five fields from a
 * stream by field id, and Write sends back only the fields whose __isset flag is on. Every
 * property setter raises its flag, so a record read from a stream writes back the fields it
 * received in their expected types, while a new record writes nothing until its properties are
 * assigned. The two description properties are not stored: they look up localized text on each
 * read, so id has to be set first.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A task accelerator: an item that cuts a running task's remaining time by timeReducedInMin
/// minutes, bought for price units of currencyId. Its texts are localized through its id.
/// </summary>
[Serializable]
public class AcceleratorDM : TAbstractBase, TBase
{
	private string _id;
	private string _currencyId;
	private int _price;
	private int _timeReducedInMin;
	private int _sortIndex;

	/// <summary>
	/// One flag per field, raised by the property setters and checked by Write; a value put
	/// straight into a private field skips its setter and is never serialized.
	/// </summary>
	public Isset __isset;

	public AcceleratorDM()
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

	public string currencyId
	{
		get
		{
			return _currencyId;
		}
		set
		{
			__isset.currencyId = true;
			_currencyId = value;
		}
	}

	public int price
	{
		get
		{
			return _price;
		}
		set
		{
			__isset.price = true;
			_price = value;
		}
	}

	public int timeReducedInMin
	{
		get
		{
			return _timeReducedInMin;
		}
		set
		{
			__isset.timeReducedInMin = true;
			_timeReducedInMin = value;
		}
	}

	public int sortIndex
	{
		get
		{
			return _sortIndex;
		}
		set
		{
			__isset.sortIndex = true;
			_sortIndex = value;
		}
	}

	/// <summary>
	/// Localized through the id, like the other data classes: id "X" looks up "X_name".
	/// </summary>
	public string description
	{
		get
		{
			// The lookup key is id followed by "_description": id "boost1" reads
			// "boost1_description".
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	public string shortDescription
	{
		get
		{
			// Same scheme with the "_shortDescription" suffix: id "boost1" reads
			// "boost1_shortDescription".
			return AppLocalization.instance.Get(id + "_shortDescription");
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			// Thrift ends a struct with a Stop field, and this check is the loop's only exit.
			if (field.Type == TType.Stop)
			{
				break;
			}
			// Fields are matched by numeric id, not by name. A known id with an unexpected wire
			// type is skipped, as is an unknown id, so that property keeps its default and its
			// flag stays off.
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
						currencyId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						price = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						timeReducedInMin = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						sortIndex = iprot.ReadI32();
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
		TStruct struc = new TStruct("AcceleratorDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Strings need both a value and the flag, so a property set to null is left out rather
		// than written.
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (currencyId != null && __isset.currencyId)
		{
			field.Name = "currencyId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(currencyId);
			oprot.WriteFieldEnd();
		}
		// Numbers need only the flag, so a price set to 0 is written, while one never set is
		// omitted.
		if (__isset.price)
		{
			field.Name = "price";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(price);
			oprot.WriteFieldEnd();
		}
		if (__isset.timeReducedInMin)
		{
			field.Name = "timeReducedInMin";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(timeReducedInMin);
			oprot.WriteFieldEnd();
		}
		if (__isset.sortIndex)
		{
			field.Name = "sortIndex";
			field.Type = TType.I32;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(sortIndex);
			oprot.WriteFieldEnd();
		}
		// The Stop field marks the end that Read's loop waits for.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool currencyId;
		public bool price;
		public bool timeReducedInMin;
		public bool sortIndex;
	}
}
