/*
 * Holds two skills, each a skill id with a cooldown, keyed by a Bracket enum, as a five-field
 * Thrift struct. Read assigns fields by ID and skips unknown or mistyped ones. Write emits all
 * five unconditionally, in ID order. ScenarioFeaturesConfigDM reads and writes arrays of these
 * through these same two methods.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class ScenarioFeaturesBracketConfigDM : TAbstractBase, TBase
{
	public Bracket bracket;

	public string mortarSkillId;

	public float mortarCooldown;

	public string deathMarkSkillId;

	public float deathMarkCooldown;

	public ScenarioFeaturesBracketConfigDM()
	{
	}

	public ScenarioFeaturesBracketConfigDM(Bracket bracket, string mortarSkillId, float mortarCooldown, string deathMarkSkillId, float deathMarkCooldown) : this()
	{
		this.bracket = bracket;
		this.mortarSkillId = mortarSkillId;
		this.mortarCooldown = mortarCooldown;
		this.deathMarkSkillId = deathMarkSkillId;
		this.deathMarkCooldown = deathMarkCooldown;
	}

	public void Read( TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField tfield = iprot.ReadFieldBegin();
			bool type = tfield.Type == TType.Stop;
			if (type)
			{
				break;
			}
			switch ( tfield.ID )
			{
				case 1:
					bool flag = tfield.Type == TType.I32;
					if (flag)
					{
						// The Bracket enum travels as its int value, and the cast accepts any int
						// without checking that it names a member.
						this.bracket = (Bracket)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 2:
					bool flag2 = tfield.Type == TType.String;
					if (flag2)
					{
						this.mortarSkillId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 3:
					bool flag3 = tfield.Type == TType.Double;
					if (flag3)
					{
						// Cooldowns are doubles on the wire and floats in memory. A value like 0.1
						// narrows on read and widens to 0.10000000149011612 on the next Write.
						this.mortarCooldown = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 4:
					bool flag4 = tfield.Type == TType.String;
					if (flag4)
					{
						this.deathMarkSkillId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 5:
					bool flag5 = tfield.Type == TType.Double;
					if (flag5)
					{
						this.deathMarkCooldown = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				default:
					TProtocolUtil.Skip(iprot, tfield.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write( TProtocol oprot)
	{
		TStruct struc = new TStruct("ScenarioFeaturesBracketConfigDM");
		oprot.WriteStructBegin(struc);
		// One TField value is reused for all five fields, and each time its name, type and ID are
		// all replaced.
		TField field = default(TField);
		field.Name = "bracket";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)this.bracket);
		oprot.WriteFieldEnd();
		field.Name = "mortarSkillId";
		field.Type = TType.String;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.mortarSkillId);
		oprot.WriteFieldEnd();
		field.Name = "mortarCooldown";
		field.Type = TType.Double;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		// These double casts mirror the float casts in Read. A round trip therefore keeps the
		// float value exactly, though not the original double.
		oprot.WriteDouble((double)this.mortarCooldown);
		oprot.WriteFieldEnd();
		field.Name = "deathMarkSkillId";
		field.Type = TType.String;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.deathMarkSkillId);
		oprot.WriteFieldEnd();
		field.Name = "deathMarkCooldown";
		field.Type = TType.Double;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble((double)this.deathMarkCooldown);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
