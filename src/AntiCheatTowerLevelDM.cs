using System;
using Thrift.Protocol;

/// <summary>
/// A server-side tower level bound. The client never reads it, so it carries no fields.
/// </summary>
[Serializable]
public class AntiCheatTowerLevelDM : TAbstractBase, TBase
{
	public AntiCheatTowerLevelDM()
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
		TStruct struc = new TStruct("AntiCheatTowerLevelDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
