/*
 * Pairs a chance set key with a reward amount and a weight under an id, as a four-field Thrift
 * struct. Read assigns fields by ID and skips unknown or mistyped ones. Write always emits all
 * four in ID order.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class RouletteChanceSetDM : TAbstractBase, TBase
{
	public string id;

	public string chanceSetKey;

	public int rewardAmount;

	public int weight;

	public RouletteChanceSetDM()
	{
	}

	/// <summary>
	/// Sets every field. The parameterless constructor leaves id and chanceSetKey null and both
	/// ints at 0.
	/// </summary>
	public RouletteChanceSetDM(string id, string chanceSetKey, int rewardAmount, int weight) : this()
	{
		this.id = id;
		this.chanceSetKey = chanceSetKey;
		this.rewardAmount = rewardAmount;
		this.weight = weight;
	}

	/// <summary>
	/// Fields missing from the input keep their prior values, so reading into a reused instance can
	/// mix old and new data.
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
					bool flag = tfield.Type == TType.String;
					if (flag)
					{
						this.id = iprot.ReadString();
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
						this.chanceSetKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 3:
					bool flag3 = tfield.Type == TType.I32;
					if (flag3)
					{
						this.rewardAmount = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 4:
					bool flag4 = tfield.Type == TType.I32;
					if (flag4)
					{
						// weight is stored as read, with no range or sign check.
						this.weight = iprot.ReadI32();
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

	/// <summary>
	/// No field is optional here, so id and chanceSetKey are written even when they were never
	/// assigned.
	/// </summary>
	public void Write( TProtocol oprot)
	{
		TStruct struc = new TStruct("RouletteChanceSetDM");
		oprot.WriteStructBegin(struc);
		TField field = default(TField);
		field.Name = "id";
		field.Type = TType.String;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.id);
		oprot.WriteFieldEnd();
		field.Name = "chanceSetKey";
		field.Type = TType.String;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.chanceSetKey);
		oprot.WriteFieldEnd();
		field.Name = "rewardAmount";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(this.rewardAmount);
		oprot.WriteFieldEnd();
		field.Name = "weight";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(this.weight);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
