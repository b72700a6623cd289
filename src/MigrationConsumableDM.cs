using System;
using Thrift.Protocol;

/// <summary>
/// Server-side migration table: what an old consumable is turned into. The client never reads it, so it carries no fields.
/// </summary>
[Serializable]
public class MigrationConsumableDM : TAbstractBase, TBase
{
	public MigrationConsumableDM()
	{
	}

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
			TProtocolUtil.Skip(iprot, field.Type);
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("MigrationConsumableDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
