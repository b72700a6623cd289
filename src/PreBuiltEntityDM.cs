/*
 * Holds one pre-built tower entry and moves it to and from a Thrift protocol. The four string
 * members go through properties that set their flag in __isset whenever they are assigned. Write
 * checks those flags, so a string that was never assigned, or is null, stays off the wire, while
 * the four plain fields are always written. Read assigns through the same properties, so every
 * string it reads is written back on a later Write. Read and Write use the same field ids, 1 to 8.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A tower that stands on a spot when a mission starts at a difficulty, and whether it can be sold (for
/// sellPrice) or upgraded.
/// </summary>
[Serializable]
public class PreBuiltEntityDM : TAbstractBase, TBase
{
	/// <summary>
	/// Backing fields for the flagged properties. Assigning these directly leaves the flag false,
	/// and Write then leaves the value out.
	/// </summary>
	private string _id;
	private string _missionId;
	private string _towerSpotId;
	private string _towerId;

	public bool sellable;
	public int sellPrice;
	public bool upgradable;
	public int difficulty;

	/// <summary>
	/// One flag per string member, set by its property setter even when the value is null. A new
	/// instance made with the empty constructor has every flag false.
	/// </summary>
	public PreBuiltEntityDM.Isset __isset;

	public PreBuiltEntityDM()
	{
	}

	/// <summary>
	/// Assigns through the properties, so all four flags end up true. A null string argument is
	/// still left out by Write, which also checks for null.
	/// </summary>
	public PreBuiltEntityDM(string id, string missionId, string towerSpotId, string towerId, bool sellable, int sellPrice, bool upgradable, int difficulty) : this()
	{
		this.id = id;
		this.missionId = missionId;
		this.towerSpotId = towerSpotId;
		this.towerId = towerId;
		this.sellable = sellable;
		this.sellPrice = sellPrice;
		this.upgradable = upgradable;
		this.difficulty = difficulty;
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

	public string missionId
	{
		get
		{
			return _missionId;
		}
		set
		{
			__isset.missionId = true;
			_missionId = value;
		}
	}

	public string towerSpotId
	{
		get
		{
			return _towerSpotId;
		}
		set
		{
			__isset.towerSpotId = true;
			_towerSpotId = value;
		}
	}

	public string towerId
	{
		get
		{
			return _towerId;
		}
		set
		{
			__isset.towerId = true;
			_towerId = value;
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
			// Fields may arrive in any order. If an id repeats, the later value replaces the
			// earlier one.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						// Goes through the property, which sets __isset.id, so this value is
						// written again by Write.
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
						missionId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						towerSpotId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						towerId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Bool)
					{
						sellable = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						sellPrice = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.Bool)
					{
						upgradable = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.I32)
					{
						difficulty = iprot.ReadI32();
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
		TStruct struc = new TStruct("PreBuiltEntityDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every field, so each block sets its Name, Type and ID before
		// WriteFieldBegin.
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
		if (missionId != null && __isset.missionId)
		{
			field.Name = "missionId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionId);
			oprot.WriteFieldEnd();
		}
		if (towerSpotId != null && __isset.towerSpotId)
		{
			field.Name = "towerSpotId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerSpotId);
			oprot.WriteFieldEnd();
		}
		if (towerId != null && __isset.towerId)
		{
			field.Name = "towerId";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerId);
			oprot.WriteFieldEnd();
		}
		// The plain fields carry no flag. An instance never read still writes sellable false,
		// sellPrice 0, upgradable false and difficulty 0, and a reader cannot tell these from
		// values that were actually sent.
		field.Name = "sellable";
		field.Type = TType.Bool;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(sellable);
		oprot.WriteFieldEnd();
		field.Name = "sellPrice";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(sellPrice);
		oprot.WriteFieldEnd();
		field.Name = "upgradable";
		field.Type = TType.Bool;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(upgradable);
		oprot.WriteFieldEnd();
		field.Name = "difficulty";
		field.Type = TType.I32;
		field.ID = 8;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(difficulty);
		oprot.WriteFieldEnd();
		// The Stop marker is what ends Read's loop on the other side.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool missionId;
		public bool towerSpotId;
		public bool towerId;
	}
}
