/*
 * Holds one reward-box entry as an optional key, reward set id and amount, and converts it to and
 * from a Thrift stream under IDs 1 to 3. Setters flag presence in __isset and Read assigns through
 * them. Write emits only flagged fields and skips null strings. Entries are not grouped here; each
 * instance is read and written on its own.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One entry of a reward box: the boxes sharing a key together grant amount of each rewardSetId.
/// </summary>
[Serializable]
public class ClientGachaBoxDM : TAbstractBase, TBase
{
	private string _key;
	private string _rewardSetId;
	private int _amount;

	public Isset __isset;

	public ClientGachaBoxDM()
	{
	}

	public string key
	{
		get
		{
			return _key;
		}
		set
		{
			__isset.key = true;
			_key = value;
		}
	}

	public string rewardSetId
	{
		get
		{
			return _rewardSetId;
		}
		set
		{
			__isset.rewardSetId = true;
			_rewardSetId = value;
		}
	}

	public int amount
	{
		get
		{
			return _amount;
		}
		set
		{
			__isset.amount = true;
			_amount = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			// Read loops until the stop marker. An unknown ID or a mismatched wire type is
			// skipped, leaving that property as it was.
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
						key = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						rewardSetId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						amount = iprot.ReadI32();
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
		TStruct struc = new TStruct("ClientGachaBoxDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// A flagged null key or rewardSetId is omitted, so the reader sees that field as missing.
		if (key != null && __isset.key)
		{
			field.Name = "key";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(key);
			oprot.WriteFieldEnd();
		}
		if (rewardSetId != null && __isset.rewardSetId)
		{
			field.Name = "rewardSetId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(rewardSetId);
			oprot.WriteFieldEnd();
		}
		// amount needs only its flag, so a zero amount is still written.
		if (__isset.amount)
		{
			field.Name = "amount";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(amount);
			oprot.WriteFieldEnd();
		}
		// The stop marker ends the struct, and Read relies on it to leave its field loop.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool key;
		public bool rewardSetId;
		public bool amount;
	}
}
