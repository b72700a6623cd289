/*
 * Carries one achievement category record through Thrift. Read takes fields 1 to 3 by id into the
 * properties, whose setters mark them in __isset, and Write emits only the marked fields, followed
 * by a Stop field.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A trophy filter: achievements whose category is this id are counted and listed under
/// categoryName, in sortIndex order.
/// </summary>
[Serializable]
public class AchievementCategory : TAbstractBase, TBase
{
	private string _id;
	private string _categoryName;
	private int _sortIndex;

	/// <summary>
	/// Write checks these flags, so a value put into a private field without going through its
	/// setter is never serialized.
	/// </summary>
	public Isset __isset;

	public AchievementCategory()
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

	public string categoryName
	{
		get
		{
			return _categoryName;
		}
		set
		{
			__isset.categoryName = true;
			_categoryName = value;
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
			// An unknown field id is skipped, and so is a known one with the wrong wire type;
			// either way the property keeps its default and stays unmarked.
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
						categoryName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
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
		TStruct struc = new TStruct("AchievementCategory");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// The two strings go out only when they are both set and non-null. sortIndex, a value
		// type, needs only its flag, so an explicit 0 is still written.
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (categoryName != null && __isset.categoryName)
		{
			field.Name = "categoryName";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(categoryName);
			oprot.WriteFieldEnd();
		}
		if (__isset.sortIndex)
		{
			field.Name = "sortIndex";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(sortIndex);
			oprot.WriteFieldEnd();
		}
		// The Stop field closes the struct so that a reader's field loop can end.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool categoryName;
		public bool sortIndex;
	}
}
