using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// When a skill fires, and the ids of the amounts (thresholds, times) the trigger reads. amountDMs is not
/// serialized: ClientDataModel.SkillPostProcess appends the amounts of amountIds to it.
/// </summary>
[Serializable]
public class SkillTriggerDM : TAbstractBase, TBase
{
	private string _id;
	private string[] _amountIds = new string[0];

	public SkillTriggerType skillTriggerType;

	public List<AmountDM> amountDMs = new List<AmountDM>();

	public SkillTriggerDM.Isset __isset;

	public SkillTriggerDM()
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

	public string[] amountIds
	{
		get
		{
			return _amountIds;
		}
		set
		{
			__isset.amountIds = true;
			_amountIds = value;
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
						skillTriggerType = (SkillTriggerType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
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
						amountIds = _v1;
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
		TStruct struc = new TStruct("SkillTriggerDM");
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
		field.Name = "skillTriggerType";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)skillTriggerType);
		oprot.WriteFieldEnd();
		if (amountIds != null && __isset.amountIds)
		{
			field.Name = "amountIds";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, amountIds.Length));
			foreach (string _iter5 in amountIds)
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
		public bool id;
		public bool amountIds;
	}
}
