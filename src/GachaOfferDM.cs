using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A store offer that draws from a gacha of the old hero store: its pod type, its stock-keeping unit and a
/// sale price in soft currency.
/// </summary>
[Serializable]
public class GachaOfferDM : StoreOfferDM, TAbstractBase, TBase
{
	private string _fullInfoAssetName;

	public int infoBundle;
	public int softCurrencySaleCost;

	public GachaOfferDM.Isset __isset;

	public GachaOfferDM()
	{
	}

	public string fullInfoAssetName
	{
		get
		{
			return _fullInfoAssetName;
		}
		set
		{
			__isset.fullInfoAssetName = true;
			_fullInfoAssetName = value;
		}
	}

	/// <summary>
	/// The regular soft currency price: the amount of the soft currency alternative, or 0 when the
	/// offer cannot be paid in soft currency.
	/// </summary>
	public int softCurrencyCost
	{
		get
		{
			if (currencyAlternatives == null)
			{
				return 0;
			}
			foreach (CurrencyAlternativeDM alternative in currencyAlternatives)
			{
				if (alternative.currencyId == KnownCurrency.softCurrency.ToString())
				{
					return alternative.amount;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// A sale price is valid when it is positive and below the regular soft currency price.
	/// </summary>
	public bool HasValidSaleCost()
	{
		return softCurrencySaleCost > 0 && softCurrencySaleCost < softCurrencyCost;
	}

	/// <summary>
	/// The offer is on sale while the gacha sale feature is on and the sale price is valid.
	/// </summary>
	public bool IsOnSale()
	{
		return ClientDataModel.current != null && ClientDataModel.current.IsFeatureEnabled(FeatureType.GACHA_SALE) && HasValidSaleCost();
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
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						bundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						sortIndex = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						CurrencyAlternativeDM[] _v1 = new CurrencyAlternativeDM[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							CurrencyAlternativeDM _elem4 = new CurrencyAlternativeDM();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						currencyAlternatives = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						forceSide = (ForceSide)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						limitPerUser = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.String)
					{
						fullInfoAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.I32)
					{
						infoBundle = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.I32)
					{
						softCurrencySaleCost = iprot.ReadI32();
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
		TStruct struc = new TStruct("GachaOfferDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (assetName != null)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		field.Name = "sortIndex";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(sortIndex);
		oprot.WriteFieldEnd();
		if (currencyAlternatives != null)
		{
			field.Name = "currencyAlternatives";
			field.Type = TType.List;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, currencyAlternatives.Length));
			foreach (CurrencyAlternativeDM _iter5 in currencyAlternatives)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		field.Name = "forceSide";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)forceSide);
		oprot.WriteFieldEnd();
		field.Name = "limitPerUser";
		field.Type = TType.I32;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(limitPerUser);
		oprot.WriteFieldEnd();
		if (fullInfoAssetName != null && __isset.fullInfoAssetName)
		{
			field.Name = "fullInfoAssetName";
			field.Type = TType.String;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(fullInfoAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "infoBundle";
		field.Type = TType.I32;
		field.ID = 11;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(infoBundle);
		oprot.WriteFieldEnd();
		field.Name = "softCurrencySaleCost";
		field.Type = TType.I32;
		field.ID = 12;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(softCurrencySaleCost);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool fullInfoAssetName;
	}
}
