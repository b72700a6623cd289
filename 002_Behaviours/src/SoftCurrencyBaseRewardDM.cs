using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The soft currency a mission gives at each difficulty (index difficulty - 1).
/// </summary>
[Serializable]
public class SoftCurrencyBaseRewardDM : TAbstractBase, TBase
{
	private string _id;
	private int[] _difficultyLevels;


	public SoftCurrencyBaseRewardDM.Isset __isset;

	public SoftCurrencyBaseRewardDM()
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

	public int[] difficultyLevels
	{
		get
		{
			return _difficultyLevels;
		}
		set
		{
			__isset.difficultyLevels = true;
			_difficultyLevels = value;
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
						int[] _v1 = new int[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							int _elem4 = iprot.ReadI32();
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						difficultyLevels = _v1;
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
		TStruct struc = new TStruct("SoftCurrencyBaseRewardDM");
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
		if (difficultyLevels != null && __isset.difficultyLevels)
		{
			field.Name = "difficultyLevels";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.I32, difficultyLevels.Length));
			foreach (int _iter5 in difficultyLevels)
			{
				oprot.WriteI32(_iter5);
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
		public bool id;
		public bool difficultyLevels;
	}
}
