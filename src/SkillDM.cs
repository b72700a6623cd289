/*
 * Holds one skill's definition and moves it to and from a Thrift protocol. Read fills members by
 * field id through the property setters, so each string or list member it reads also raises its
 * flag in __isset. Write uses those flags to decide which of the four reference members go on the
 * wire, while the apply method, animation flag and cooldown go out every time. name and
 * description build a localization key from id on every get.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A skill: the ids of its effects, trigger and scope, how it is applied, its cooldown and whether it is
/// ready when the mission starts. effectList, trigger and scope are not serialized:
/// ClientDataModel.SkillPostProcess links them from the ids.
/// </summary>
[Serializable]
public class SkillDM : TAbstractBase, TBase
{
	private string _id;
	private string[] _effectIds;
	private string _skillTriggerId;
	private string _skillScopeId;

	public SkillApplyMethod skillApplyMethod;
	public bool useAnimation;
	public float cooldown;

	public List<EffectDM> effectList;
	public SkillTriggerDM trigger;
	public SkillScopeDM scope;

	/// <summary>
	/// Raised only by the setters of the four reference members and never cleared here, so a member
	/// later set to null keeps its flag; Write also checks for null and skips it.
	/// </summary>
	public SkillDM.Isset __isset;

	public SkillDM()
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

	public string[] effectIds
	{
		get
		{
			return _effectIds;
		}
		set
		{
			__isset.effectIds = true;
			_effectIds = value;
		}
	}

	public string skillTriggerId
	{
		get
		{
			return _skillTriggerId;
		}
		set
		{
			__isset.skillTriggerId = true;
			_skillTriggerId = value;
		}
	}

	public string skillScopeId
	{
		get
		{
			return _skillScopeId;
		}
		set
		{
			__isset.skillScopeId = true;
			_skillScopeId = value;
		}
	}

	public string name
	{
		get
		{
			// The key is id plus a suffix, e.g. id "fireball" gives "fireball_name"; a null id
			// gives just "_name".
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(id + "_description");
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
						// The array is sized from the count in the list header and filled in wire
						// order.
						TList _list2 = iprot.ReadListBegin();
						string[] _v1 = new string[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							string _elem4 = iprot.ReadString();
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						// effectIds is assigned only after the whole list has been read, so a read
						// that throws partway leaves the previous array and its flag as they were.
						effectIds = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						skillTriggerId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						skillScopeId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						// The cast accepts any int, whether or not SkillApplyMethod names it.
						skillApplyMethod = (SkillApplyMethod)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Bool)
					{
						useAnimation = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.Double)
					{
						// Cooldown travels as a double and is narrowed to float here; Write widens
						// it back, so a float value survives a round trip unchanged.
						cooldown = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("SkillDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every field, so each block must set Name, Type and ID before
		// WriteFieldBegin.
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
		if (effectIds != null && __isset.effectIds)
		{
			field.Name = "effectIds";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, effectIds.Length));
			foreach (string _iter5 in effectIds)
			{
				oprot.WriteString(_iter5);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (skillTriggerId != null && __isset.skillTriggerId)
		{
			field.Name = "skillTriggerId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(skillTriggerId);
			oprot.WriteFieldEnd();
		}
		if (skillScopeId != null && __isset.skillScopeId)
		{
			field.Name = "skillScopeId";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(skillScopeId);
			oprot.WriteFieldEnd();
		}
		// These three value members have no flags, so they are written even when they hold their
		// defaults (0, false, 0).
		field.Name = "skillApplyMethod";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)skillApplyMethod);
		oprot.WriteFieldEnd();
		field.Name = "useAnimation";
		field.Type = TType.Bool;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(useAnimation);
		oprot.WriteFieldEnd();
		field.Name = "cooldown";
		field.Type = TType.Double;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(cooldown);
		oprot.WriteFieldEnd();
		// The Stop marker is what ends the loop in Read on the receiving side.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Only the four reference members have flags here; the value members have none.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool effectIds;
		public bool skillTriggerId;
		public bool skillScopeId;
	}
}
