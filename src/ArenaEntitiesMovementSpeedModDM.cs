/*
 * Wraps one float speed modifier as a Thrift struct with field ID 1. The setter marks __isset, and
 * Write sends the field only when it is marked.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A movement speed factor applied to an arena enemy.
/// </summary>
[Serializable]
public class ArenaEntitiesMovementSpeedModDM : TAbstractBase, TBase
{
	/// <summary>
	/// Stays 0 and unmarked until set; Write then sends an empty struct instead of a 0 modifier.
	/// </summary>
	private float _movementSpeedMod;

	public Isset __isset;

	public ArenaEntitiesMovementSpeedModDM()
	{
	}

	public float movementSpeedMod
	{
		get
		{
			return _movementSpeedMod;
		}
		set
		{
			__isset.movementSpeedMod = true;
			_movementSpeedMod = value;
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
						// Read as a double and narrowed to float. Any field ID other than 1, or
						// field 1 with another type, is skipped.
						movementSpeedMod = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("ArenaEntitiesMovementSpeedModDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// When the field is written, the float is widened back to double implicitly for
		// WriteDouble.
		if (__isset.movementSpeedMod)
		{
			field.Name = "movementSpeedMod";
			field.Type = TType.Double;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(movementSpeedMod);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool movementSpeedMod;
	}
}
