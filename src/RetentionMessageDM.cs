/*
 * Carries an id, an hour count, a localization id, a reward set id and a reward duration as a
 * five-field Thrift struct. Read walks fields until the Stop marker and assigns each by its ID.
 * Write emits all five unconditionally, in ID order 1 to 5.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class RetentionMessageDM : TAbstractBase, TBase
{
	public int id;

	public int hoursFromRegistering;

	public string localizationId;

	public string rewardSetId;

	public int rewardDuration;

	public RetentionMessageDM()
	{
	}

	/// <summary>
	/// Every field is filled directly. No Isset tracking exists here, so every field counts as
	/// present when written.
	/// </summary>
	public RetentionMessageDM(int id, int hoursFromRegistering, string localizationId, string rewardSetId, int rewardDuration) : this()
	{
		this.id = id;
		this.hoursFromRegistering = hoursFromRegistering;
		this.localizationId = localizationId;
		this.rewardSetId = rewardSetId;
		this.rewardDuration = rewardDuration;
	}

	/// <summary>
	/// Fields absent from the input keep whatever values the object had: 0 for the ints and null
	/// for the strings on a fresh instance. A known ID with an unexpected type is skipped, not
	/// coerced.
	/// </summary>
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
						this.id = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 2:
					bool flag2 = tfield.Type == TType.I32;
					if (flag2)
					{
						this.hoursFromRegistering = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 3:
					bool flag3 = tfield.Type == TType.String;
					if (flag3)
					{
						this.localizationId = iprot.ReadString();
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
						this.rewardSetId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 5:
					bool flag5 = tfield.Type == TType.I32;
					if (flag5)
					{
						this.rewardDuration = iprot.ReadI32();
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
		TStruct struc = new TStruct("RetentionMessageDM");
		oprot.WriteStructBegin(struc);
		// A single TField value is reused for every field, with its name, type and ID all replaced
		// before each WriteFieldBegin call.
		TField field = default(TField);
		field.Name = "id";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(this.id);
		oprot.WriteFieldEnd();
		field.Name = "hoursFromRegistering";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(this.hoursFromRegistering);
		oprot.WriteFieldEnd();
		field.Name = "localizationId";
		field.Type = TType.String;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.localizationId);
		oprot.WriteFieldEnd();
		field.Name = "rewardSetId";
		field.Type = TType.String;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.rewardSetId);
		oprot.WriteFieldEnd();
		field.Name = "rewardDuration";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(this.rewardDuration);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
