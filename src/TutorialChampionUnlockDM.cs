using System;
using Thrift.Protocol;

/// <summary>
/// Server-side tutorial table: the champion the tutorial gives and the mission where it does. The client never reads it, so it carries no fields.
/// </summary>
[Serializable]
public class TutorialChampionUnlockDM : TAbstractBase, TBase
{
	public TutorialChampionUnlockDM()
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
		TStruct struc = new TStruct("TutorialChampionUnlockDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
