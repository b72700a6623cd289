/*
 * Carries one float multiplier as Thrift field 1 of type double. Read narrows the received double
 * to float through the setter, which raises the isset flag. Write widens it back only when that
 * flag is set.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The event point multiplier of one challenge difficulty, keyed by the difficulty's number.
/// </summary>
[Serializable]
public class EventPointsDifficultyMultiplierDM : TAbstractBase, TBase
{
	private float _multiplier;

	public Isset __isset;

	public EventPointsDifficultyMultiplierDM()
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
		TStruct struc = new TStruct("EventPointsDifficultyMultiplierDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// An instance whose multiplier was never set or received writes an empty struct, just the
		// Stop marker, rather than a 0.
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
