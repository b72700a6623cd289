/*
 * Holds one draw lot as an optional key and reward set id and converts it to and from a Thrift
 * stream under IDs 1 and 2. Each setter flags its field in __isset, and Write sends a field only
 * when it is flagged and non-null. Read assigns through the setters, so fields present in the
 * stream come back flagged.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One lot of a gacha or roulette draw: the lots sharing a key are the reward sets that draw can
/// give.
/// </summary>
[Serializable]
public class ClientGachaLotDM : TAbstractBase, TBase
{
	private string _key;
	private string _rewardSetId;

	public Isset __isset;

	public ClientGachaLotDM()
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
			// Fields are matched by ID and wire type. Anything else is skipped, and the lot keeps
			// its earlier values for those fields.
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
		TStruct struc = new TStruct("ClientGachaLotDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// An instance with neither field set writes just the stop marker, an empty struct.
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
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool key;
		public bool rewardSetId;
	}
}
