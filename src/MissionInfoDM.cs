using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Per-difficulty information of a mission; info holds one entry per difficulty, in difficulty order.
/// </summary>
[Serializable]
public class MissionInfoDM : TAbstractBase, TBase
{
	private string _missionId;
	private MissionInfoObjectDM[] _info;


	public MissionInfoDM.Isset __isset;

	public MissionInfoDM()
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

	public MissionInfoObjectDM[] info
	{
		get
		{
			return _info;
		}
		set
		{
			__isset.info = true;
			_info = value;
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
						MissionInfoObjectDM[] _v1 = new MissionInfoObjectDM[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							MissionInfoObjectDM _elem4 = new MissionInfoObjectDM();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						info = _v1;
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
		TStruct struc = new TStruct("MissionInfoDM");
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
		if (info != null && __isset.info)
		{
			field.Name = "info";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, info.Length));
			foreach (MissionInfoObjectDM _iter5 in info)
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
		public bool missionId;
		public bool info;
	}
}
