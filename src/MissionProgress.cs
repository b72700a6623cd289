using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The player's progress in one mission: the highest difficulty reached, the stars got at it, the best
/// score and the raids done per difficulty. forceSide is not serialized: UserProfile copies it from the
/// mission.
/// </summary>
[Serializable]
public class MissionProgress : TAbstractBase, TBase
{
	private string _id;
	private Dictionary<string, MissionRaid> _raided;

	public int difficulty;
	public StarsAmount starsAmount;
	public int score;

	public ForceSide forceSide;

	public MissionProgress.Isset __isset;

	public MissionProgress()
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

	public Dictionary<string, MissionRaid> raided
	{
		get
		{
			return _raided;
		}
		set
		{
			__isset.raided = true;
			_raided = value;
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
					if (field.Type == TType.I32)
					{
						difficulty = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						starsAmount = (StarsAmount)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						score = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Map)
					{
						TMap _map2 = iprot.ReadMapBegin();
						Dictionary<string, MissionRaid> _v1 = new Dictionary<string, MissionRaid>();
						for (int _i3 = 0; _i3 < _map2.Count; ++_i3)
						{
							string _key4 = iprot.ReadString();
							MissionRaid _val5 = new MissionRaid();
							_val5.Read(iprot);
							_v1[_key4] = _val5;
						}
						iprot.ReadMapEnd();
						raided = _v1;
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
		TStruct struc = new TStruct("MissionProgress");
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
		field.Name = "difficulty";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(difficulty);
		oprot.WriteFieldEnd();
		field.Name = "starsAmount";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)starsAmount);
		oprot.WriteFieldEnd();
		field.Name = "score";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(score);
		oprot.WriteFieldEnd();
		if (raided != null && __isset.raided)
		{
			field.Name = "raided";
			field.Type = TType.Map;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, raided.Count));
			foreach (KeyValuePair<string, MissionRaid> _iter6 in raided)
			{
				oprot.WriteString(_iter6.Key);
				_iter6.Value.Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool raided;
	}
}
