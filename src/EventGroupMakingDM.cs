using System;
using Thrift.Protocol;

/// <summary>
/// How players of a bracket are grouped for an event. The client never reads it, so it carries
/// no fields.
/// </summary>
[Serializable]
public class EventGroupMakingDM : TAbstractBase, TBase
{
	public EventGroupMakingDM()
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
		TStruct struc = new TStruct("EventGroupMakingDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
