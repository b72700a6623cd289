using System;
using Thrift.Protocol;

/// <summary>
/// Server-side migration table: the compensation for an old hero the player owned more than once. The client never reads it, so it carries no fields.
/// </summary>
[Serializable]
public class MigrationDuplicatedHeroDM : TAbstractBase, TBase
{
	public MigrationDuplicatedHeroDM()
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
		TStruct struc = new TStruct("MigrationDuplicatedHeroDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
