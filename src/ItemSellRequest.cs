/*
 * Carries one CurrencyAmount as field 1 over a Thrift protocol. Read builds the amount and lets
 * its own Read parse the nested struct. Write sends it only when it is set and non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Sells an amount of an item.
/// </summary>
[Serializable]
public class ItemSellRequest : TAbstractBase, TBase
{
	private CurrencyAmount _item;

	public Isset __isset;

	public ItemSellRequest()
	{
	}

	public CurrencyAmount item
	{
		get
		{
			return this._item;
		}
		set
		{
			this.__isset.item = true;
			this._item = value;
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
			switch (field.ID)
			{
				case 1:
					// Any other wire type under id 1 is skipped, so item stays null and unflagged
					// and a later Write emits only the Stop marker.
					if (field.Type == TType.Struct)
					{
						this.item = new CurrencyAmount();
						this.item.Read(iprot);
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
		TStruct struc = new TStruct("ItemSellRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// The setter flags even a null item, so the null check is what keeps Write from calling
		// Write on null.
		if (this.item != null && this.__isset.item)
		{
			field.Name = "item";
			field.Type = TType.Struct;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			this.item.Write(oprot);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool item;
	}
}
