/*
 * Stores one credits block as a Thrift struct whose third field is a list of nested
 * CreditsTitleAndTextDM structs. Read fills the members through their setters, which flag them in
 * __isset, and builds the list by reading each element with that element's own Read. Write emits
 * the flagged members and writes each list element with its own Write.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One block of the scrolling credits: a localized main title over a list of title and text lines,
/// shown in sortIndex order.
/// </summary>
[Serializable]
public class CreditsTitleAndContentsDM : TAbstractBase, TBase
{
	private int _sortIndex;
	private string _mainTitleLocKey;
	private CreditsTitleAndTextDM[] _contents;

	public Isset __isset;

	public CreditsTitleAndContentsDM()
	{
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

	public string mainTitleLocKey
	{
		get
		{
			return _mainTitleLocKey;
		}
		set
		{
			__isset.mainTitleLocKey = true;
			_mainTitleLocKey = value;
		}
	}

	public CreditsTitleAndTextDM[] contents
	{
		get
		{
			return _contents;
		}
		set
		{
			__isset.contents = true;
			_contents = value;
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
					if (field.Type == TType.I32)
					{
						sortIndex = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						mainTitleLocKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.List)
					{
						// The list header gives the element count, so the array is sized once; a
						// header of 3 yields a three-slot array filled in wire order from index 0
						// to 2.
						TList _list1 = iprot.ReadListBegin();
						CreditsTitleAndTextDM[] _coll4 = new CreditsTitleAndTextDM[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							CreditsTitleAndTextDM _elem3 = new CreditsTitleAndTextDM();
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// The whole array is assigned only after every element and the list end
						// have been read, and it replaces any earlier contents.
						contents = _coll4;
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
		TStruct struc = new TStruct("CreditsTitleAndContentsDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// sortIndex is an int, so an unset one is omitted rather than sent as 0.
		if (__isset.sortIndex)
		{
			field.Name = "sortIndex";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(sortIndex);
			oprot.WriteFieldEnd();
		}
		if (mainTitleLocKey != null && __isset.mainTitleLocKey)
		{
			field.Name = "mainTitleLocKey";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(mainTitleLocKey);
			oprot.WriteFieldEnd();
		}
		if (contents != null && __isset.contents)
		{
			field.Name = "contents";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			// The header declares Struct elements and the array length, which Read uses to size
			// its array.
			oprot.WriteListBegin(new TList(TType.Struct, contents.Length));
			foreach (CreditsTitleAndTextDM _iter5 in contents)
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
		public bool sortIndex;
		public bool mainTitleLocKey;
		public bool contents;
	}
}
