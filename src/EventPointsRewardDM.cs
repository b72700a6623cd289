/*
 * Serializes an ordered array of EvenPointsRewardLevels as Thrift list field 1. Read sizes a new
 * array from the list header, fills each slot in stream order by calling the element's own Read,
 * and assigns the array through the setter. Write declares the list as Struct elements with the
 * array's length and writes each element in the same order.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The rewards of one event day by points reached, in the order they are shown.
/// </summary>
[Serializable]
public class EventPointsRewardDM : TAbstractBase, TBase
{
	private EvenPointsRewardLevels[] _rewardLevelPoints;

	public Isset __isset;

	public EventPointsRewardDM()
	{
	}

	public EvenPointsRewardLevels[] rewardLevelPoints
	{
		get
		{
			return _rewardLevelPoints;
		}
		set
		{
			__isset.rewardLevelPoints = true;
			_rewardLevelPoints = value;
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
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						// The array is sized from the count the stream declares; an empty list
						// yields a zero-length array rather than null.
						EvenPointsRewardLevels[] _coll4 = new EvenPointsRewardLevels[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							EvenPointsRewardLevels _elem3 = new EvenPointsRewardLevels();
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						rewardLevelPoints = _coll4;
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
		TStruct struc = new TStruct("EventPointsRewardDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (rewardLevelPoints != null && __isset.rewardLevelPoints)
		{
			field.Name = "rewardLevelPoints";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, rewardLevelPoints.Length));
			// Each element is written without a null check, so every slot must hold an object
			// before Write is called.
			foreach (EvenPointsRewardLevels _iter5 in rewardLevelPoints)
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
		public bool rewardLevelPoints;
	}
}
