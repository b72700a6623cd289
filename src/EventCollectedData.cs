using System;
using Thrift.Protocol;

/// <summary>
/// What the player collected from a finished event day: the rewards, and whether the day moved the
/// player to another bracket (change), with the bracket the player is in now.
/// </summary>
[Serializable]
public class EventCollectedData : TAbstractBase, TBase
{
	private RewardItem[] _rewards;

	public bool change;
	public Bracket bracket;

	public EventCollectedData.Isset __isset;

	public EventCollectedData()
	{
	}

	public RewardItem[] rewards
	{
		get
		{
			return _rewards;
		}
		set
		{
			__isset.rewards = true;
			_rewards = value;
		}
	}

	/// <summary>
	/// An unknown id, or a known id with another wire type, is skipped and leaves the member as it
	/// was.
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
					if (field.Type == TType.Bool)
					{
						change = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						bracket = (Bracket)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						RewardItem[] _v2 = new RewardItem[_list1.Count];
						for (int _i3 = 0; _i3 < _list1.Count; ++_i3)
						{
							RewardItem _elem4 = new RewardItem();
							_elem4.Read(iprot);
							_v2[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						rewards = _v2;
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
	/// change and bracket are always written; the rewards only when they hold a value and were set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("EventCollectedData");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "change";
		field.Type = TType.Bool;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(change);
		oprot.WriteFieldEnd();
		field.Name = "bracket";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)bracket);
		oprot.WriteFieldEnd();
		if (rewards != null && __isset.rewards)
		{
			field.Name = "rewards";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, rewards.Length));
			foreach (RewardItem _iter5 in rewards)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool rewards;
	}
}
