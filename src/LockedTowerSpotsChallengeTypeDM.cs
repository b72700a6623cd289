using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Challenge rule: the listed tower spots (by spot name) cannot be built on.
/// </summary>
[Serializable]
public class LockedTowerSpotsChallengeTypeDM : ChallengeTypeDM, TAbstractBase, TBase
{
	private string[] _towerSpotIds;


	public LockedTowerSpotsChallengeTypeDM.Isset __isset;

	public LockedTowerSpotsChallengeTypeDM()
	{
	}

	public string[] towerSpotIds
	{
		get
		{
			return _towerSpotIds;
		}
		set
		{
			__isset.towerSpotIds = true;
			_towerSpotIds = value;
		}
	}

	public bool IsTowerSpotLocked(string towerSpotId)
	{
		return towerSpotIds != null && Array.IndexOf(towerSpotIds, towerSpotId) >= 0;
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
						string[] _v1 = new string[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							string _elem4 = iprot.ReadString();
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						towerSpotIds = _v1;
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
		TStruct struc = new TStruct("LockedTowerSpotsChallengeTypeDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (towerSpotIds != null && __isset.towerSpotIds)
		{
			field.Name = "towerSpotIds";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, towerSpotIds.Length));
			foreach (string _iter5 in towerSpotIds)
			{
				oprot.WriteString(_iter5);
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
		public bool towerSpotIds;
	}
}
