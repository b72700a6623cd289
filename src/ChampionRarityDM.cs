/*
 * Holds one champion rarity as eight optional fields with IDs 1 to 8 and converts it to and from a
 * Thrift stream. Setters flag presence in __isset, Read assigns through them, and Write emits only
 * flagged fields; the string and array fields must also be non-null. perkIds is a list of strings
 * on the wire and a string array in memory. perksDM is untouched by both Read and Write, so after
 * Read it keeps whatever it held before.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// One rarity (star level) of a champion: its level cap, the badges it costs to reach, the
/// minimum stats and skill it gives and the tree of perks it opens.
/// </summary>
[Serializable]
public class ChampionRarityDM : TAbstractBase, TBase
{
	private string _id;
	private int _rarityLevel;
	private int _baseMaxLevel;
	private int _badgesCost;
	private int _minDamage;
	private int _minHP;
	private string _skillId;
	private string[] _perkIds;

	/// <summary>
	/// The perks of perkIds, in the same order, linked by ClientDataModel.PostProcess.
	/// </summary>
	public List<PerkDM> perksDM;

	/// <summary>
	/// Public value-type flags. A field left unflagged is left out of Write even if its backing
	/// value is non-zero.
	/// </summary>
	public Isset __isset;

	public ChampionRarityDM()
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

	public int rarityLevel
	{
		get
		{
			return _rarityLevel;
		}
		set
		{
			__isset.rarityLevel = true;
			_rarityLevel = value;
		}
	}

	public int baseMaxLevel
	{
		get
		{
			return _baseMaxLevel;
		}
		set
		{
			__isset.baseMaxLevel = true;
			_baseMaxLevel = value;
		}
	}

	public int badgesCost
	{
		get
		{
			return _badgesCost;
		}
		set
		{
			__isset.badgesCost = true;
			_badgesCost = value;
		}
	}

	public int minDamage
	{
		get
		{
			return _minDamage;
		}
		set
		{
			__isset.minDamage = true;
			_minDamage = value;
		}
	}

	public int minHP
	{
		get
		{
			return _minHP;
		}
		set
		{
			__isset.minHP = true;
			_minHP = value;
		}
	}

	public string skillId
	{
		get
		{
			return _skillId;
		}
		set
		{
			__isset.skillId = true;
			_skillId = value;
		}
	}

	public string[] perkIds
	{
		get
		{
			return _perkIds;
		}
		set
		{
			__isset.perkIds = true;
			_perkIds = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// The loop runs until the stop marker and dispatches on field ID. A field with an
		// unexpected wire type is skipped and keeps its earlier value.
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
						// The integer fields are stored as read, with no range check here, so
						// negative values pass through.
						rarityLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						baseMaxLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						badgesCost = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						minDamage = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						minHP = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						skillId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.List)
					{
						// The array is sized from the list header. For a count of 3 it holds three
						// strings, read in stream order into slots 0, 1 and 2.
						TList _list1 = iprot.ReadListBegin();
						string[] _coll4 = new string[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							string _elem3 = iprot.ReadString();
							_coll4[_i2] = _elem3;
						}
						// An empty list yields an empty array, not null, and still flags perkIds,
						// so Write sends it back as an empty list.
						iprot.ReadListEnd();
						// The array is assigned only after the whole list is read, so if a string
						// read fails midway, perkIds keeps its earlier value.
						perkIds = _coll4;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					// Unknown field IDs are skipped, so extra fields from the sender do not break
					// reading.
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("ChampionRarityDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// A flagged null id is omitted, so the reader then sees the field as absent.
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (__isset.rarityLevel)
		{
			field.Name = "rarityLevel";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(rarityLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.baseMaxLevel)
		{
			field.Name = "baseMaxLevel";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(baseMaxLevel);
			oprot.WriteFieldEnd();
		}
		if (__isset.badgesCost)
		{
			field.Name = "badgesCost";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(badgesCost);
			oprot.WriteFieldEnd();
		}
		if (__isset.minDamage)
		{
			field.Name = "minDamage";
			field.Type = TType.I32;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(minDamage);
			oprot.WriteFieldEnd();
		}
		if (__isset.minHP)
		{
			field.Name = "minHP";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(minHP);
			oprot.WriteFieldEnd();
		}
		if (skillId != null && __isset.skillId)
		{
			field.Name = "skillId";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(skillId);
			oprot.WriteFieldEnd();
		}
		if (perkIds != null && __isset.perkIds)
		{
			field.Name = "perkIds";
			field.Type = TType.List;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			// The header carries the element type and perkIds.Length, and the reader sizes its
			// array from that count.
			oprot.WriteListBegin(new TList(TType.String, perkIds.Length));
			foreach (string _iter5 in perkIds)
			{
				oprot.WriteString(_iter5);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		// The stop marker closes the struct, and Read depends on it to end its field loop.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool rarityLevel;
		public bool baseMaxLevel;
		public bool badgesCost;
		public bool minDamage;
		public bool minHP;
		public bool skillId;
		public bool perkIds;
	}
}
