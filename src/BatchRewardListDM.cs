using System;
using Thrift.Protocol;

/// <summary>
/// A server-side list of batch rewards. The client never reads it, so it carries no fields.
/// </summary>
[Serializable]
public class BatchRewardListDM : TAbstractBase, TBase
{
	public BatchRewardListDM()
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
		TStruct struc = new TStruct("BatchRewardListDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
