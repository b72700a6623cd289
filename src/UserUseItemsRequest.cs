/*
 * Carries a request holding a list of CurrencyAmount entries, read from and written to a Thrift
 * protocol. The setter of items raises its flag, and Write sends the list only when the flag is up
 * and the list is not null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Spends player-rank experience items.
/// </summary>
[Serializable]
public class UserUseItemsRequest : TAbstractBase, TBase
{
	private List<CurrencyAmount> _items;

	public Isset __isset;

	public UserUseItemsRequest()
	{
	}

	public List<CurrencyAmount> items
	{
		get
		{
			return this._items;
		}
		set
		{
			this.__isset.items = true;
			this._items = value;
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
					if (field.Type == TType.List)
					{
						List<CurrencyAmount> value;
						TList _list1 = iprot.ReadListBegin();
						// The list is sized from the count on the wire and filled by reading each
						// element in turn. It replaces items only after the whole list is read, so
						// earlier entries are dropped, not merged.
						value = new List<CurrencyAmount>(_list1.Count);
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							CurrencyAmount _elem3;
							_elem3 = new CurrencyAmount();
							_elem3.Read(iprot);
							value.Add(_elem3);
						}
						iprot.ReadListEnd();
						this.items = value;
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
		TStruct struc = new TStruct("UserUseItemsRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.items != null && this.__isset.items)
		{
			field.Name = "items";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// The header declares struct elements and the list's Count; each element then writes
			// itself, so every entry must be non-null.
			oprot.WriteListBegin(new TList(TType.Struct, this.items.Count));
			foreach (CurrencyAmount _iter4 in this.items)
			{
				_iter4.Write(oprot);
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
		public bool items;
	}
}
