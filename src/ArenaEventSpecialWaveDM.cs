using System;
using Thrift.Protocol;

/// <summary>
/// The special wave shared by arena events. The client never reads it, so it carries no fields.
/// </summary>
[Serializable]
public class ArenaEventSpecialWaveDM : TAbstractBase, TBase
{
	public ArenaEventSpecialWaveDM()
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
		TStruct struc = new TStruct("ArenaEventSpecialWaveDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
