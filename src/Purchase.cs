using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// How many times the player bought a store offer, and when (server time, milliseconds) a daily offer can
/// be bought again.
/// </summary>
[Serializable]
public class Purchase : TAbstractBase, TBase
{
	private string _offerId;

	public int amount;
	public long nextAvailabilityTs;

	public Purchase.Isset __isset;

	public Purchase()
	{
	}

	public string offerId
	{
		get
		{
			return _offerId;
		}
		set
		{
			__isset.offerId = true;
			_offerId = value;
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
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
						offerId = iprot.ReadString();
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
				case 3:
					if (field.Type == TType.I64)
					{
						nextAvailabilityTs = iprot.ReadI64();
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
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("Purchase");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (offerId != null && __isset.offerId)
		{
			field.Name = "offerId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(offerId);
			oprot.WriteFieldEnd();
		}
		field.Name = "amount";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(amount);
		oprot.WriteFieldEnd();
		field.Name = "nextAvailabilityTs";
		field.Type = TType.I64;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(nextAvailabilityTs);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool offerId;
	}
}
