/*
 * Holds one float multiplier and moves it to and from the Thrift wire format as field 1, typed
 * double. Read fills it through the property, which raises its Isset flag, and Write emits the
 * field only when that flag is raised. An object never read or assigned therefore writes as an
 * empty struct holding just the stop marker.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The event point multiplier that owning the event's elite hero gives, keyed by that hero's
/// rarity level.
/// </summary>
[Serializable]
public class EliteEPMultiplierDM : TAbstractBase, TBase
{
	private float _multiplier;

	public Isset __isset;

	public EliteEPMultiplierDM()
	{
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
					if (field.Type == TType.Double)
					{
						// The wire value is a double narrowed to float, so a value such as 1.1 is
						// kept as the nearest float.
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
		TStruct struc = new TStruct("EliteEPMultiplierDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (__isset.multiplier)
		{
			field.Name = "multiplier";
			field.Type = TType.Double;
			field.ID = 1;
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
		public bool multiplier;
	}
}
