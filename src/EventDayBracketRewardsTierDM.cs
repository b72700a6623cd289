/*
 * Holds one rank range of a day's leaderboard together with the reward set it earns, and reads and
 * writes it with a Thrift protocol. The properties flag themselves in __isset when assigned. Read
 * stores the ranks and the reward set id by field id and skips anything else. Write emits only
 * flagged fields, and the string only when it is also not null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The reward of the ranks topRank to bottomRank of a day's leaderboard.
/// </summary>
[Serializable]
public class EventDayBracketRewardsTierDM : TAbstractBase, TBase
{
	private int _topRank;
	private int _bottomRank;
	private string _rewardSetId;

	public Isset __isset;

	public EventDayBracketRewardsTierDM()
	{
	}

	/// <summary>
	/// A rank that was never assigned reads as 0 and Write leaves it out, while an assigned 0 is
	/// written; the flag, not the value, tells the two apart.
	/// </summary>
	public int topRank
	{
		get
		{
			return _topRank;
		}
		set
		{
			__isset.topRank = true;
			_topRank = value;
		}
	}

	public int bottomRank
	{
		get
		{
			return _bottomRank;
		}
		set
		{
			__isset.bottomRank = true;
			_bottomRank = value;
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
			switch (field.ID)
			{
				case 1:
					// Both ranks are stored exactly as read, with no comparison between them and
					// no range check.
					if (field.Type == TType.I32)
					{
						topRank = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						bottomRank = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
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
		TStruct struc = new TStruct("EventDayBracketRewardsTierDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// The ranks are ints with no null state, so only their flags are tested.
		if (__isset.topRank)
		{
			field.Name = "topRank";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(topRank);
			oprot.WriteFieldEnd();
		}
		if (__isset.bottomRank)
		{
			field.Name = "bottomRank";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(bottomRank);
			oprot.WriteFieldEnd();
		}
		// A reward set id that was flagged but assigned null is dropped, so the reader gets a tier
		// with ranks and no reward set.
		if (rewardSetId != null && __isset.rewardSetId)
		{
			field.Name = "rewardSetId";
			field.Type = TType.String;
			field.ID = 3;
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
		public bool topRank;
		public bool bottomRank;
		public bool rewardSetId;
	}
}
