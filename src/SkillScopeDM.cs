using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Where a skill acts: the scope type, the team it targets and its size (radius, cone angle, distance
/// limit).
/// </summary>
[Serializable]
public class SkillScopeDM : TAbstractBase, TBase
{
	private string _id;

	public SkillScopeType skillScopeType;
	public SkillScopeTeam skillScopeTeam;
	public float radius;
	public float angle;
	public float distanceLimit;

	public SkillScopeDM.Isset __isset;

	public SkillScopeDM()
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
						skillScopeType = (SkillScopeType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						skillScopeTeam = (SkillScopeTeam)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Double)
					{
						radius = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Double)
					{
						angle = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Double)
					{
						distanceLimit = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("SkillScopeDM");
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
		field.Name = "skillScopeType";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)skillScopeType);
		oprot.WriteFieldEnd();
		field.Name = "skillScopeTeam";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)skillScopeTeam);
		oprot.WriteFieldEnd();
		field.Name = "radius";
		field.Type = TType.Double;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(radius);
		oprot.WriteFieldEnd();
		field.Name = "angle";
		field.Type = TType.Double;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(angle);
		oprot.WriteFieldEnd();
		field.Name = "distanceLimit";
		field.Type = TType.Double;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(distanceLimit);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
	}
}
