/*
 * Groups a list of reward items under one id as a Thrift struct with a string field and a list of
 * nested structs. Read builds the array from the list header's count and lets each RewardItem read
 * itself. Write does the reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class RewardSetDM : TAbstractBase, TBase
{
	public string id;

	public RewardItem[] rewardItems;

	public RewardSetDM()
	{
	}

	public RewardSetDM(string id, RewardItem[] rewardItems) : this()
	{
		this.id = id;
		this.rewardItems = rewardItems;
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
					bool flag2 = tfield.Type == TType.List;
					if (flag2)
					{
						TList tlist = iprot.ReadListBegin();
						// The array is sized from the wire count and replaces any previous one. A
						// count of 0 gives an empty array, not null.
						this.rewardItems = new RewardItem[tlist.Count];
						for (int i = 0; i < tlist.Count; i++)
						{
							this.rewardItems[i] = new RewardItem();
							this.rewardItems[i].Read(iprot);
						}
						iprot.ReadListEnd();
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
		TStruct struc = new TStruct("RewardSetDM");
		oprot.WriteStructBegin(struc);
		TField field = default(TField);
		field.Name = "id";
		field.Type = TType.String;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.id);
		oprot.WriteFieldEnd();
		field.Name = "rewardItems";
		field.Type = TType.List;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		// Write reads rewardItems.Length, so the array must be assigned before writing. Each
		// element is written through its own Write, in array order.
		oprot.WriteListBegin(new TList(TType.Struct, this.rewardItems.Length));
		foreach ( RewardItem rewardItem in this.rewardItems)
		{
			rewardItem.Write(oprot);
		}
		oprot.WriteListEnd();
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
