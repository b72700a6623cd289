using System;
using Thrift.Protocol;

/// <summary>
/// The special wave shared by challenge events. The client never reads it, so it carries no
/// fields.
/// </summary>
[Serializable]
public class EventSpecialWaveDM : TAbstractBase, TBase
{
	public EventSpecialWaveDM()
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
		TStruct struc = new TStruct("EventSpecialWaveDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
