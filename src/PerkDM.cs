using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A perk of a champion's perk tree: what it costs (reqItems; the first entry is the price, the others are
/// items), what it needs (champion level, player rank) and the stat effects it gives.
/// </summary>
[Serializable]
public class PerkDM : TAbstractBase, TBase
{
	private string _id;
	private CurrencyAmount[] _reqItems;
	private PerkEffectDM[] _effects;

	public int reqChampionLevel;
	public int reqPlayerRank;

	public PerkDM.Isset __isset;

	public PerkDM()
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

	public CurrencyAmount[] reqItems
	{
		get
		{
			return _reqItems;
		}
		set
		{
			__isset.reqItems = true;
			_reqItems = value;
		}
	}

	public PerkEffectDM[] effects
	{
		get
		{
			return _effects;
		}
		set
		{
			__isset.effects = true;
			_effects = value;
		}
	}

	/// <summary>
	/// The id of the placeholder that fills an empty place of the perk tree.
	/// </summary>
	public const string EMPTY_PERK_ID = "EMPTY_PERK";

	public string name
	{
		get
		{
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	/// <summary>
	/// Whether the player holds every required currency and item in the required amount. A perk
	/// without requirements can always be paid.
	/// </summary>
	public bool CanPayCosts
	{
		get
		{
			if (reqItems == null)
			{
				return true;
			}
			UserProfile profile = UserProfileManager.instance.userProfile;
			if (profile == null)
			{
				return false;
			}
			foreach (CurrencyAmount cost in reqItems)
			{
				if (cost == null || string.IsNullOrEmpty(cost.currencyId))
				{
					continue;
				}
				int balance;
				if (profile.currencies == null || !profile.currencies.TryGetValue(cost.currencyId, out balance) || balance < cost.amount)
				{
					return false;
				}
			}
			return true;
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
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						CurrencyAmount[] _v1 = new CurrencyAmount[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							CurrencyAmount _elem4 = new CurrencyAmount();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						reqItems = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						reqChampionLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						reqPlayerRank = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.List)
					{
						TList _list6 = iprot.ReadListBegin();
						PerkEffectDM[] _v5 = new PerkEffectDM[_list6.Count];
						for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
						{
							PerkEffectDM _elem8 = new PerkEffectDM();
							_elem8.Read(iprot);
							_v5[_i7] = _elem8;
						}
						iprot.ReadListEnd();
						effects = _v5;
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
		TStruct struc = new TStruct("PerkDM");
		oprot.WriteStructBegin(struc);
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
		if (reqItems != null && __isset.reqItems)
		{
			field.Name = "reqItems";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, reqItems.Length));
			foreach (CurrencyAmount _iter9 in reqItems)
			{
				_iter9.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		field.Name = "reqChampionLevel";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(reqChampionLevel);
		oprot.WriteFieldEnd();
		field.Name = "reqPlayerRank";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(reqPlayerRank);
		oprot.WriteFieldEnd();
		if (effects != null && __isset.effects)
		{
			field.Name = "effects";
			field.Type = TType.List;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, effects.Length));
			foreach (PerkEffectDM _iter10 in effects)
			{
				_iter10.Write(oprot);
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
		public bool id;
		public bool reqItems;
		public bool effects;
	}
}
