using System;
using Thrift.Protocol;

/// <summary>
/// An amount of one currency or item, by the currency's id: a perk's cost, or what is used or sold
/// from the inventory.
/// </summary>
[Serializable]
public class CurrencyAmount : TAbstractBase, TBase
{
	private string _currencyId;

	public int amount;

	public CurrencyAmount.Isset __isset;

	public CurrencyAmount()
	{
	}

	public CurrencyAmount(string currencyId, int amount) : this()
	{
		this.currencyId = currencyId;
		this.amount = amount;
	}

	public string currencyId
	{
		get
		{
			return _currencyId;
		}
		set
		{
			__isset.currencyId = true;
			_currencyId = value;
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
						currencyId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						amount = iprot.ReadI32();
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
	/// The amount is always written; the id only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("CurrencyAmount");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (currencyId != null && __isset.currencyId)
		{
			field.Name = "currencyId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(currencyId);
			oprot.WriteFieldEnd();
		}
		field.Name = "amount";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(amount);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool currencyId;
	}
}
