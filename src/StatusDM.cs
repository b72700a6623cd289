using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A status (lasting effect): its effect, its duration in seconds and the team it may be put on. effect
/// is not serialized: ClientDataModel.StatusPostProcess links it from effectId.
/// </summary>
[Serializable]
public class StatusDM : TAbstractBase, TBase
{
	private string _id;
	private string _effectId;

	public float duration;
	public SkillScopeTeam skillScopeTeam;

	public EffectDM effect;

	public StatusDM.Isset __isset;

	public StatusDM()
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

	public string effectId
	{
		get
		{
			return _effectId;
		}
		set
		{
			__isset.effectId = true;
			_effectId = value;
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
					if (field.Type == TType.String)
					{
						effectId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.Double)
					{
						duration = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						skillScopeTeam = (SkillScopeTeam)iprot.ReadI32();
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
		TStruct struc = new TStruct("StatusDM");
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
		if (effectId != null && __isset.effectId)
		{
			field.Name = "effectId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(effectId);
			oprot.WriteFieldEnd();
		}
		field.Name = "duration";
		field.Type = TType.Double;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(duration);
		oprot.WriteFieldEnd();
		field.Name = "skillScopeTeam";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)skillScopeTeam);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool effectId;
	}
}
