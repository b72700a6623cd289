/*
 * Describes a currency or item as a Thrift struct built on AssetDM. The inherited id, bundleId and
 * assetName sit at wire ids 1 to 3, and the currency's own members at 4 to 9. The own members flag
 * themselves in __isset, and Write emits them only when flagged. The inherited members are written
 * on null checks alone, and bundleId is written every time. name and description are not
 * serialized; they are looked up through AppLocalization from the id each time they are read.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A currency or inventory item (badges, xp items, tokens, accelerators...). currencyType tells
/// what it is used for; a sellable one sells for sellAmount of sell_CurrencyId.
/// </summary>
[Serializable]
public class CurrencyDM : AssetDM, TAbstractBase, TBase
{
	private CurrencyType _currencyType;
	private bool _isSellable;
	private int _sellAmount;
	private string _sell_CurrencyId;
	private bool _showHowToGet;
	private bool _showInInventory;

	/// <summary>
	/// Flags only this class's six members; the inherited members have no entry here.
	/// </summary>
	public Isset __isset;

	public CurrencyDM()
	{
	}

	public CurrencyType currencyType
	{
		get
		{
			return _currencyType;
		}
		set
		{
			__isset.currencyType = true;
			_currencyType = value;
		}
	}

	public bool isSellable
	{
		get
		{
			return _isSellable;
		}
		set
		{
			__isset.isSellable = true;
			_isSellable = value;
		}
	}

	public int sellAmount
	{
		get
		{
			return _sellAmount;
		}
		set
		{
			__isset.sellAmount = true;
			_sellAmount = value;
		}
	}

	public string sell_CurrencyId
	{
		get
		{
			return _sell_CurrencyId;
		}
		set
		{
			__isset.sell_CurrencyId = true;
			_sell_CurrencyId = value;
		}
	}

	public bool showHowToGet
	{
		get
		{
			return _showHowToGet;
		}
		set
		{
			__isset.showHowToGet = true;
			_showHowToGet = value;
		}
	}

	public bool showInInventory
	{
		get
		{
			return _showInInventory;
		}
		set
		{
			__isset.showInInventory = true;
			_showInInventory = value;
		}
	}

	/// <summary>
	/// Localized through the id, like the other data classes: id "X" looks up "X_name".
	/// </summary>
	public string name
	{
		get
		{
			// Nothing is cached, so every read calls AppLocalization.instance.Get. A null id
			// concatenates as an empty string, giving the key "_name".
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			// Uses the same pattern with the suffix "_description": id "coin" looks up
			// "coin_description".
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Reads fields until Stop. Unknown ids and mismatched types are skipped, so their members
		// and flags keep their prior values.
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
						// Ids 1 to 3 fill members declared in AssetDM.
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
						bundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						// The int is cast without a range check, so a value that no CurrencyType
						// member names is stored as is.
						currencyType = (CurrencyType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Bool)
					{
						isSellable = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						sellAmount = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						sell_CurrencyId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.Bool)
					{
						showHowToGet = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.Bool)
					{
						showInInventory = iprot.ReadBool();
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
		TStruct struc = new TStruct("CurrencyDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// The inherited id is written whenever it is non-null, with no flag check.
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		// bundleId is written unconditionally, so even a freshly constructed instance emits it
		// with whatever value it currently holds.
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		if (assetName != null)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		if (__isset.currencyType)
		{
			field.Name = "currencyType";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)currencyType);
			oprot.WriteFieldEnd();
		}
		if (__isset.isSellable)
		{
			field.Name = "isSellable";
			field.Type = TType.Bool;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(isSellable);
			oprot.WriteFieldEnd();
		}
		// A sellAmount of 0 is written only if it was set; the same holds for isSellable being
		// false.
		if (__isset.sellAmount)
		{
			field.Name = "sellAmount";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(sellAmount);
			oprot.WriteFieldEnd();
		}
		if (sell_CurrencyId != null && __isset.sell_CurrencyId)
		{
			field.Name = "sell_CurrencyId";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(sell_CurrencyId);
			oprot.WriteFieldEnd();
		}
		if (__isset.showHowToGet)
		{
			field.Name = "showHowToGet";
			field.Type = TType.Bool;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(showHowToGet);
			oprot.WriteFieldEnd();
		}
		if (__isset.showInInventory)
		{
			field.Name = "showInInventory";
			field.Type = TType.Bool;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(showInInventory);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool currencyType;
		public bool isSellable;
		public bool sellAmount;
		public bool sell_CurrencyId;
		public bool showHowToGet;
		public bool showInInventory;
	}
}
