/*
 * Holds one optional experience amount and converts it to and from a Thrift stream as field 1,
 * writing it only when its __isset flag is on.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// An item that gives a champion xpAmount experience points when used.
/// </summary>
[Serializable]
public class ChampionXPItemDM : TAbstractBase, TBase
{
	private int _xpAmount;

	public Isset __isset;

	public ChampionXPItemDM()
	{
	}

	public int xpAmount
	{
		get
		{
			return _xpAmount;
		}
		set
		{
			__isset.xpAmount = true;
			_xpAmount = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			// Any field other than an I32 with ID 1 is skipped, so xpAmount keeps its earlier
			// value and flag.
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
						xpAmount = iprot.ReadI32();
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
		TStruct struc = new TStruct("ChampionXPItemDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Once set, even a zero or negative amount is written.
		if (__isset.xpAmount)
		{
			field.Name = "xpAmount";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(xpAmount);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool xpAmount;
	}
}
