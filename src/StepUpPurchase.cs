using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The player's purchases of a step-up offer: how many times each step's store offer was bought, by store
/// offer id, over all loops.
/// </summary>
[Serializable]
public class StepUpPurchase : TAbstractBase, TBase
{
	private string _stepUpStoreOfferId;
	private Dictionary<string, int> _purchases;


	public StepUpPurchase.Isset __isset;

	public StepUpPurchase()
	{
	}

	public string stepUpStoreOfferId
	{
		get
		{
			return _stepUpStoreOfferId;
		}
		set
		{
			__isset.stepUpStoreOfferId = true;
			_stepUpStoreOfferId = value;
		}
	}

	public Dictionary<string, int> purchases
	{
		get
		{
			return _purchases;
		}
		set
		{
			__isset.purchases = true;
			_purchases = value;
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
						stepUpStoreOfferId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.Map)
					{
						TMap _map2 = iprot.ReadMapBegin();
						Dictionary<string, int> _v1 = new Dictionary<string, int>();
						for (int _i3 = 0; _i3 < _map2.Count; ++_i3)
						{
							string _key4 = iprot.ReadString();
							int _val5 = iprot.ReadI32();
							_v1[_key4] = _val5;
						}
						iprot.ReadMapEnd();
						purchases = _v1;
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
		TStruct struc = new TStruct("StepUpPurchase");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (stepUpStoreOfferId != null && __isset.stepUpStoreOfferId)
		{
			field.Name = "stepUpStoreOfferId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(stepUpStoreOfferId);
			oprot.WriteFieldEnd();
		}
		if (purchases != null && __isset.purchases)
		{
			field.Name = "purchases";
			field.Type = TType.Map;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.I32, purchases.Count));
			foreach (KeyValuePair<string, int> _iter6 in purchases)
			{
				oprot.WriteString(_iter6.Key);
				oprot.WriteI32(_iter6.Value);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool stepUpStoreOfferId;
		public bool purchases;
	}
}
