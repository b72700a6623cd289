/*
 * Stores one credits line as a flat Thrift struct holding a sort index, a title key and a text,
 * read from and written to a TProtocol. Each setter flags its member in __isset. Read assigns
 * through the setters, and Write emits only flagged members, each under the wire id that Read
 * expects. CreditsTitleAndContentsDM reads and writes these as the elements of its contents list.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One line of the ending credits: a localized title and a plain text, shown in sortIndex order.
/// </summary>
[Serializable]
public class CreditsTitleAndTextDM : TAbstractBase, TBase
{
	private int _sortIndex;
	private string _titleLocKey;
	private string _contentText;

	public Isset __isset;

	public CreditsTitleAndTextDM()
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

	public string titleLocKey
	{
		get
		{
			return _titleLocKey;
		}
		set
		{
			__isset.titleLocKey = true;
			_titleLocKey = value;
		}
	}

	public string contentText
	{
		get
		{
			return _contentText;
		}
		set
		{
			__isset.contentText = true;
			_contentText = value;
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
			// Ids 1 to 3 are read when their wire type matches; otherwise the field is skipped and
			// the member keeps its value.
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
						titleLocKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						contentText = iprot.ReadString();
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
		TStruct struc = new TStruct("CreditsTitleAndTextDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// An unset sortIndex is left out, while an explicitly set 0 is written.
		if (__isset.sortIndex)
		{
			field.Name = "sortIndex";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(sortIndex);
			oprot.WriteFieldEnd();
		}
		if (titleLocKey != null && __isset.titleLocKey)
		{
			field.Name = "titleLocKey";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(titleLocKey);
			oprot.WriteFieldEnd();
		}
		// contentText, like the title key, is dropped when null even if its flag is true.
		if (contentText != null && __isset.contentText)
		{
			field.Name = "contentText";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(contentText);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool sortIndex;
		public bool titleLocKey;
		public bool contentText;
	}
}
