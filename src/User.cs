using System;
using Thrift.Protocol;

/// <summary>
/// Another player's public profile, as the server hands it for a user id (GetUser): the name, the
/// picture's url, the rank points, the decks and the number of hero slots. The profile popup also
/// builds one for the player from the player's own profile.
/// </summary>
[Serializable]
public class User : TAbstractBase, TBase
{
	private string _name;
	private string _photo;
	private HeroDecks _decks;

	public int rankPoints;
	public int heroSlots;

	public User.Isset __isset;

	public User()
	{
	}

	public string name
	{
		get
		{
			return _name;
		}
		set
		{
			__isset.name = true;
			_name = value;
		}
	}

	public string photo
	{
		get
		{
			return _photo;
		}
		set
		{
			__isset.photo = true;
			_photo = value;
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

	/// <summary>
	/// An unknown id, or a known id with another wire type, is skipped and leaves the member as it
	/// was.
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
						name = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						photo = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						rankPoints = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Struct)
					{
						decks = new HeroDecks();
						decks.Read(iprot);
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						heroSlots = iprot.ReadI32();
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
		TStruct struc = new TStruct("User");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (name != null && __isset.name)
		{
			field.Name = "name";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(name);
			oprot.WriteFieldEnd();
		}
		if (photo != null && __isset.photo)
		{
			field.Name = "photo";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(photo);
			oprot.WriteFieldEnd();
		}
		field.Name = "rankPoints";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(rankPoints);
		oprot.WriteFieldEnd();
		if (decks != null && __isset.decks)
		{
			field.Name = "decks";
			field.Type = TType.Struct;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			decks.Write(oprot);
			oprot.WriteFieldEnd();
		}
		field.Name = "heroSlots";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(heroSlots);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool name;
		public bool photo;
		public bool decks;
	}
}
