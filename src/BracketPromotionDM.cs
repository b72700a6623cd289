/*
 * Reads and writes the bracket's promotion times as a Thrift struct with a single field: a list of
 * doubles as field 1, held in memory as floats. The days setter marks __isset.days, and Write
 * emits the list only when that flag is set and the array is non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// When promotions happen in a bracket: days[n] is the promotion time of the event's day n+1.
/// </summary>
[Serializable]
public class BracketPromotionDM : TAbstractBase, TBase
{
	private float[] _days;

	public Isset __isset;

	public BracketPromotionDM()
	{
	}

	public float[] days
	{
		get
		{
			return _days;
		}
		set
		{
			__isset.days = true;
			_days = value;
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
						float[] _coll4 = new float[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							// Each double is narrowed to float, so precision can drop: 0.1 becomes
							// about 0.100000001.
							float _elem3 = (float)iprot.ReadDouble();
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						days = _coll4;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Any field other than ID 1 is skipped unread.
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
		TStruct struc = new TStruct("BracketPromotionDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (days != null && __isset.days)
		{
			field.Name = "days";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// Each float is widened back to a double when written, so values that started as
			// floats come back unchanged.
			oprot.WriteListBegin(new TList(TType.Double, days.Length));
			foreach (float _iter5 in days)
			{
				oprot.WriteDouble(_iter5);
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
		public bool days;
	}
}
