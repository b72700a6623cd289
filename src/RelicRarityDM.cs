/*
 * Pairs a relic rarity with a price as a two-field Thrift struct. Read fills both from a protocol
 * and skips unknown or mistyped fields. Write always emits both in ID order.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class RelicRarityDM : TAbstractBase, TBase
{
	public RelicRarity relicRarity;

	public int price;

	public RelicRarityDM()
	{
	}

	public RelicRarityDM(RelicRarity relicRarity, int price) : this()
	{
		this.relicRarity = relicRarity;
		this.price = price;
	}

	public void Read( TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField tfield = iprot.ReadFieldBegin();
			bool type = tfield.Type == TType.Stop;
			if (type)
			{
				break;
			}
			switch ( tfield.ID )
			{
				case 1:
					bool flag = tfield.Type == TType.I32;
					if (flag)
					{
						// The enum travels as its int value and the cast does not check it, so an
						// unknown rarity such as 99 becomes (RelicRarity)99 instead of an error.
						this.relicRarity = (RelicRarity)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 2:
					bool flag2 = tfield.Type == TType.I32;
					if (flag2)
					{
						this.price = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				default:
					TProtocolUtil.Skip(iprot, tfield.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write( TProtocol oprot)
	{
		TStruct struc = new TStruct("RelicRarityDM");
		oprot.WriteStructBegin(struc);
		TField field = default(TField);
		field.Name = "relicRarity";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		// Writes the enum's underlying int, the same form that Read casts back.
		oprot.WriteI32((int)this.relicRarity);
		oprot.WriteFieldEnd();
		field.Name = "price";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(this.price);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
