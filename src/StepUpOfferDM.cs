using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// One step of a step-up offer: the store offer it sells, how many times it can be bought per loop and
/// whether it can be bought without limit. The other members are not serialized:
/// ClientDataModel.StepUpOffersPostProcess links the offer and the neighbour steps and sets the index;
/// UserProfile sets the player's purchase count (over all loops).
/// </summary>
[Serializable]
public class StepUpOfferDM : TAbstractBase, TBase
{
	private string _main_StoreOfferId;

	public int purchaseLimit;
	public bool isInfinite;

	public int index;
	public int currentPurchaseTimes;
	public StoreOfferDM storeOfferDM;
	public StepUpOfferDM previousStepOffer;
	public StepUpOfferDM nextStepOffer;

	public StepUpOfferDM.Isset __isset;

	public StepUpOfferDM()
	{
	}

	public string main_StoreOfferId
	{
		get
		{
			return _main_StoreOfferId;
		}
		set
		{
			__isset.main_StoreOfferId = true;
			_main_StoreOfferId = value;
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
						main_StoreOfferId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						purchaseLimit = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.Bool)
					{
						isInfinite = iprot.ReadBool();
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
		TStruct struc = new TStruct("StepUpOfferDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (main_StoreOfferId != null && __isset.main_StoreOfferId)
		{
			field.Name = "main_StoreOfferId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(main_StoreOfferId);
			oprot.WriteFieldEnd();
		}
		field.Name = "purchaseLimit";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(purchaseLimit);
		oprot.WriteFieldEnd();
		field.Name = "isInfinite";
		field.Type = TType.Bool;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(isInfinite);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool main_StoreOfferId;
	}
}
