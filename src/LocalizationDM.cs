/*
 * Holds one text's key and five language strings and moves them over Thrift. Every member goes
 * through a property whose setter raises its flag in __isset. Read assigns through those setters,
 * so a field read from the wire is flagged, and Write sends only members that are flagged and
 * non-null. Ids 1 to 6 stand for key, en, es, fr, it and de, in that order, both ways.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// One localized text: its key and its translations.
/// </summary>
[Serializable]
public class LocalizationDM : TAbstractBase, TBase
{
	private string _key;
	private string _en;
	private string _es;
	private string _fr;
	private string _it;
	private string _de;


	/// <summary>
	/// Every flag starts false. Assigning a property, even to null, raises its flag, yet Write
	/// still skips a null value.
	/// </summary>
	public LocalizationDM.Isset __isset;

	public LocalizationDM()
	{
	}

	public string key
	{
		get
		{
			return _key;
		}
		set
		{
			__isset.key = true;
			_key = value;
		}
	}

	public string en
	{
		get
		{
			return _en;
		}
		set
		{
			__isset.en = true;
			_en = value;
		}
	}

	public string es
	{
		get
		{
			return _es;
		}
		set
		{
			__isset.es = true;
			_es = value;
		}
	}

	public string fr
	{
		get
		{
			return _fr;
		}
		set
		{
			__isset.fr = true;
			_fr = value;
		}
	}

	public string it
	{
		get
		{
			return _it;
		}
		set
		{
			__isset.it = true;
			_it = value;
		}
	}

	public string de
	{
		get
		{
			return _de;
		}
		set
		{
			__isset.de = true;
			_de = value;
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Loops once per field, so fields may arrive in any order; each is matched by its id.
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			// For example, a field with id 4 and type String fills fr, while id 4 with any other
			// type is skipped and fr keeps its value.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						key = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						en = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						es = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						fr = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						it = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.String)
					{
						de = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default:
					// Ids outside 1 to 6 are skipped whole, so extra fields do not stop the read.
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			// Called after every field, skipped or not, to keep the protocol in step.
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("LocalizationDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused; its Name, Type and ID are all set again before each
		// WriteFieldBegin.
		TField field = new TField();
		// No member here is plain, so each of the six can be left out; an instance with none set
		// writes an empty struct.
		if (key != null && __isset.key)
		{
			field.Name = "key";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(key);
			oprot.WriteFieldEnd();
		}
		if (en != null && __isset.en)
		{
			field.Name = "en";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(en);
			oprot.WriteFieldEnd();
		}
		if (es != null && __isset.es)
		{
			field.Name = "es";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(es);
			oprot.WriteFieldEnd();
		}
		if (fr != null && __isset.fr)
		{
			field.Name = "fr";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(fr);
			oprot.WriteFieldEnd();
		}
		if (it != null && __isset.it)
		{
			field.Name = "it";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(it);
			oprot.WriteFieldEnd();
		}
		if (de != null && __isset.de)
		{
			field.Name = "de";
			field.Type = TType.String;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(de);
			oprot.WriteFieldEnd();
		}
		// This Stop marker is what ends the loop in Read.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool key;
		public bool en;
		public bool es;
		public bool fr;
		public bool it;
		public bool de;
	}
}
