/*
 * Serializes one amount with Thrift. value, amountType and reference are properties tracked in
 * __isset, while id is a plain public field, read from field 4 and written whenever it is
 * non-null. Read and Write both handle field ids 1 to 4, so id travels last on the wire.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// An amount an effect applies: a quantity, or a percentage (a fraction, 0.5 for half) of the
/// referenced entity's value.
/// </summary>
[Serializable]
public class AmountDM : TAbstractBase, TBase
{
	private float _value;
	private AmountType _amountType;
	private AmountReference _reference;

	/// <summary>
	/// id has no flag, so assigning it directly is enough for Write to include it.
	/// </summary>
	public string id;
	public Isset __isset;

	public AmountDM()
	{
	}

	public float value
	{
		get
		{
			return _value;
		}
		set
		{
			__isset.value = true;
			_value = value;
		}
	}

	public AmountType amountType
	{
		get
		{
			return _amountType;
		}
		set
		{
			__isset.amountType = true;
			_amountType = value;
		}
	}

	public AmountReference reference
	{
		get
		{
			return _reference;
		}
		set
		{
			__isset.reference = true;
			_reference = value;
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
						// The wire carries a double, narrowed here to float, so any precision
						// beyond a float's is lost; Write widens it back.
						value = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						// The casts accept any int, so an unknown enum number is kept rather than
						// rejected.
						amountType = (AmountType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						reference = (AmountReference)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						id = iprot.ReadString();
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
		TStruct struc = new TStruct("AmountDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// value is written whenever it is flagged, so an explicit 0 is sent while an unset one is
		// omitted.
		if (__isset.value)
		{
			field.Name = "value";
			field.Type = TType.Double;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(value);
			oprot.WriteFieldEnd();
		}
		if (__isset.amountType)
		{
			field.Name = "amountType";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)amountType);
			oprot.WriteFieldEnd();
		}
		if (__isset.reference)
		{
			field.Name = "reference";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)reference);
			oprot.WriteFieldEnd();
		}
		// Unlike the other fields, id goes out on being non-null alone.
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool value;
		public bool amountType;
		public bool reference;
	}
}
