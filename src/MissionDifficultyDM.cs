using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The enemies' level of a mission at each difficulty (index difficulty - 1).
/// </summary>
[Serializable]
public class MissionDifficultyDM : TAbstractBase, TBase
{
	private string _missionId;
	private int[] _enemyLevels;


	public MissionDifficultyDM.Isset __isset;

	public MissionDifficultyDM()
	{
	}

	public string missionId
	{
		get
		{
			return _missionId;
		}
		set
		{
			__isset.missionId = true;
			_missionId = value;
		}
	}

	public int[] enemyLevels
	{
		get
		{
			return _enemyLevels;
		}
		set
		{
			__isset.enemyLevels = true;
			_enemyLevels = value;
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
						missionId = iprot.ReadString();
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
						enemyLevels = _v1;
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
		TStruct struc = new TStruct("MissionDifficultyDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (missionId != null && __isset.missionId)
		{
			field.Name = "missionId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionId);
			oprot.WriteFieldEnd();
		}
		if (enemyLevels != null && __isset.enemyLevels)
		{
			field.Name = "enemyLevels";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.I32, enemyLevels.Length));
			foreach (int _iter5 in enemyLevels)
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
		public bool missionId;
		public bool enemyLevels;
	}
}
