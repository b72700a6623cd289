using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A step-up offer: a chain of store offers (steps) sold one after the other, the chain starting again
/// (a loop) when the last step is sold out, up to loopTimes loops (0 or less: no limit). The current loop
/// and step are not serialized: UserProfile.PostProcessStepUpPurchases works them out from the player's
/// purchases, and ClientDataModel.StepUpOffersPostProcess fills the links and the timestamps.
/// </summary>
[Serializable]
public class StepUpStoreOfferDM : TAbstractBase, TBase
{
	private string _id;
	private StepUpOfferDM[] _steps;
	private string _startTime;
	private string _endTime;

	public int loopTimes;
	public int sortIndex;

	public Dictionary<string, StepUpOfferDM> storeOffersDict;
	public long startTimeTs;
	public long endTimeTs;
	public int currentLoopTimes = 1;
	public int currentStepUpOfferIndex;

	public StepUpStoreOfferDM.Isset __isset;

	public StepUpStoreOfferDM()
	{
	}

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			__isset.id = true;
			_id = value;
		}
	}

	public StepUpOfferDM[] steps
	{
		get
		{
			return _steps;
		}
		set
		{
			__isset.steps = true;
			_steps = value;
		}
	}

	public string startTime
	{
		get
		{
			return _startTime;
		}
		set
		{
			__isset.startTime = true;
			_startTime = value;
		}
	}

	public string endTime
	{
		get
		{
			return _endTime;
		}
		set
		{
			__isset.endTime = true;
			_endTime = value;
		}
	}

	/// <summary>
	/// The step on sale now, or null when the index is outside the steps.
	/// </summary>
	public StepUpOfferDM currentStepUpOffer
	{
		get
		{
			if (steps == null || currentStepUpOfferIndex < 0 || currentStepUpOfferIndex >= steps.Length)
			{
				return null;
			}
			return steps[currentStepUpOfferIndex];
		}
	}

	/// <summary>
	/// Whether the step on sale can be bought without limit, so the chain does not loop any more.
	/// </summary>
	public bool isInfinite
	{
		get
		{
			StepUpOfferDM step = currentStepUpOffer;
			return step != null && step.isInfinite;
		}
	}

	/// <summary>
	/// Whether the current loop is still within the offer's loops: always with an infinite step or
	/// without a loop limit.
	/// </summary>
	public bool isCurrentLoopValid
	{
		get
		{
			return isInfinite || loopTimes <= 0 || currentLoopTimes <= loopTimes;
		}
	}

	/// <summary>
	/// The current step's purchase limit for this loop; 0 (no limit shown) for an infinite step or
	/// without a current step.
	/// </summary>
	public int currentPurchaseLimit
	{
		get
		{
			StepUpOfferDM step = currentStepUpOffer;
			return (step == null || step.isInfinite) ? 0 : step.purchaseLimit;
		}
	}

	/// <summary>
	/// How many times the current step was bought in this loop.
	/// </summary>
	public int currentStepPurchases
	{
		get
		{
			return GetStepPurchaseTimesInLoop(currentStepUpOffer);
		}
	}

	/// <summary>
	/// Purchases of a step in the current loop: the step's purchases over all loops less those of the
	/// loops before (purchaseLimit each). For example, limit 2, bought 5 times, loop 3: 5 - 2 * 2 = 1.
	/// An infinite step counts all its purchases.
	/// </summary>
	public int GetStepPurchaseTimesInLoop(StepUpOfferDM step)
	{
		if (step == null)
		{
			return 0;
		}
		if (step.isInfinite)
		{
			return step.currentPurchaseTimes;
		}
		int previousLoops = Math.Max(0, currentLoopTimes - 1);
		return Math.Max(0, step.currentPurchaseTimes - previousLoops * step.purchaseLimit);
	}

	/// <summary>
	/// Whether a step can still be bought in the current loop.
	/// </summary>
	public bool StepHasRemainingPurchases(StepUpOfferDM step)
	{
		if (step == null)
		{
			return false;
		}
		return step.isInfinite || GetStepPurchaseTimesInLoop(step) < step.purchaseLimit;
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
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						StepUpOfferDM[] _v1 = new StepUpOfferDM[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							StepUpOfferDM _elem4 = new StepUpOfferDM();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						steps = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						loopTimes = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						sortIndex = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						startTime = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.String)
					{
						endTime = iprot.ReadString();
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
		TStruct struc = new TStruct("StepUpStoreOfferDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (steps != null && __isset.steps)
		{
			field.Name = "steps";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, steps.Length));
			foreach (StepUpOfferDM _iter5 in steps)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		field.Name = "loopTimes";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(loopTimes);
		oprot.WriteFieldEnd();
		field.Name = "sortIndex";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(sortIndex);
		oprot.WriteFieldEnd();
		if (startTime != null && __isset.startTime)
		{
			field.Name = "startTime";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(startTime);
			oprot.WriteFieldEnd();
		}
		if (endTime != null && __isset.endTime)
		{
			field.Name = "endTime";
			field.Type = TType.String;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(endTime);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool steps;
		public bool startTime;
		public bool endTime;
	}
}
