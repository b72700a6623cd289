/*
 * Moves a boost's quantity (field 1, i32) and multiplier (field 2) through Thrift; the isset flags
 * raised by the setters decide what Write sends. The multiplier travels as a double but is stored
 * as a float, so each Read narrows it and each Write widens it again.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// An event point boost: spending quantity boosts multiplies the points of a battle by multiplier.
/// </summary>
[Serializable]
public class EventPointsBoostDM : TAbstractBase, TBase
{
	private int _quantity;
	private float _multiplier;

	public Isset __isset;

	public EventPointsBoostDM()
	{
	}

	public int quantity
	{
		get
		{
			return _quantity;
		}
		set
		{
			__isset.quantity = true;
			_quantity = value;
		}
	}

	public float multiplier
	{
		get
		{
			return _multiplier;
		}
		set
		{
			__isset.multiplier = true;
			_multiplier = value;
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
					if (field.Type == TType.I32)
					{
						quantity = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.Double)
					{
						// Narrowing to float can lose precision: a wire value of 1.1 comes back as
						// the nearest float, which widens to about 1.100000024 on Write.
						multiplier = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("EventPointsBoostDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// A quantity of 0 is still written when it was assigned, since only the flag is checked.
		if (__isset.quantity)
		{
			field.Name = "quantity";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(quantity);
			oprot.WriteFieldEnd();
		}
		if (__isset.multiplier)
		{
			field.Name = "multiplier";
			field.Type = TType.Double;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(multiplier);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool quantity;
		public bool multiplier;
	}
}
