/*
 * Carries one how-to-play page as a Thrift struct with seven fields: five strings behind
 * properties that record in __isset when they are assigned, and two plain values, the int order
 * and the enum content type. Read fills members from a protocol stream by field id. Write emits
 * them in id order 1 to 7, leaving out any string that is null or was never assigned, while always
 * writing the two plain values.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// One page of an event's how-to-play screen: its title, the content's title and text (localization keys),
/// how they are laid out and the event screen asset shown in the header.
/// </summary>
[Serializable]
public class HowToPlayEventPageDM : TAbstractBase, TBase
{
	private string _id;
	private string _titleLocalizationKey;
	private string _contentTitleLocalizationKey;
	private string _contentLocalizationKey;
	private string _contentHeaderEventScreenId;

	/// <summary>
	/// These two have no flag: they start at zero and Write always emits them, so a page read
	/// without field 2 or 6 is written back with 0 in its place.
	/// </summary>
	public int order;
	public HowToPlayContentType howToPlayContentType;

	public HowToPlayEventPageDM.Isset __isset;

	public HowToPlayEventPageDM()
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
			// Any assignment, null included, raises the flag; nothing shown lowers it again, which
			// is why Write also checks for null.
			__isset.id = true;
			_id = value;
		}
	}

	public string titleLocalizationKey
	{
		get
		{
			return _titleLocalizationKey;
		}
		set
		{
			__isset.titleLocalizationKey = true;
			_titleLocalizationKey = value;
		}
	}

	public string contentTitleLocalizationKey
	{
		get
		{
			return _contentTitleLocalizationKey;
		}
		set
		{
			__isset.contentTitleLocalizationKey = true;
			_contentTitleLocalizationKey = value;
		}
	}

	public string contentLocalizationKey
	{
		get
		{
			return _contentLocalizationKey;
		}
		set
		{
			__isset.contentLocalizationKey = true;
			_contentLocalizationKey = value;
		}
	}

	public string contentHeaderEventScreenId
	{
		get
		{
			return _contentHeaderEventScreenId;
		}
		set
		{
			__isset.contentHeaderEventScreenId = true;
			_contentHeaderEventScreenId = value;
		}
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
			// Ids match the order Write uses: 1 id, 2 order, 3 title key, 4 content title key, 5
			// content key, 6 content type, 7 header event screen id.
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
						order = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						titleLocalizationKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						contentTitleLocalizationKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						contentLocalizationKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						// The wire int is cast without a check, so a number with no named
						// HowToPlayContentType member is kept as that number and written back
						// unchanged at field 6.
						howToPlayContentType = (HowToPlayContentType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						contentHeaderEventScreenId = iprot.ReadString();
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
		TStruct struc = new TStruct("HowToPlayEventPageDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Both tests must pass: a string left unassigned, or assigned null, is left out, and Read
		// on the receiving side then keeps whatever that member already held.
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		field.Name = "order";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(order);
		oprot.WriteFieldEnd();
		if (titleLocalizationKey != null && __isset.titleLocalizationKey)
		{
			field.Name = "titleLocalizationKey";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(titleLocalizationKey);
			oprot.WriteFieldEnd();
		}
		if (contentTitleLocalizationKey != null && __isset.contentTitleLocalizationKey)
		{
			field.Name = "contentTitleLocalizationKey";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(contentTitleLocalizationKey);
			oprot.WriteFieldEnd();
		}
		if (contentLocalizationKey != null && __isset.contentLocalizationKey)
		{
			field.Name = "contentLocalizationKey";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(contentLocalizationKey);
			oprot.WriteFieldEnd();
		}
		field.Name = "howToPlayContentType";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		// Written as the enum's underlying int, matching the cast in Read.
		oprot.WriteI32((int)howToPlayContentType);
		oprot.WriteFieldEnd();
		if (contentHeaderEventScreenId != null && __isset.contentHeaderEventScreenId)
		{
			field.Name = "contentHeaderEventScreenId";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(contentHeaderEventScreenId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// One flag per string member; order and howToPlayContentType have none, since Write emits them
	/// always.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool titleLocalizationKey;
		public bool contentTitleLocalizationKey;
		public bool contentLocalizationKey;
		public bool contentHeaderEventScreenId;
	}
}
