/*
 * Carries no fields. Read drains every incoming field until the stop marker, and Write sends an
 * empty struct made of only begin, stop and end.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Reports the end of an arena battle.
/// </summary>
[Serializable]
public class ArenaCompleteRequest : TAbstractBase, TBase
{
	public Isset __isset;

	public ArenaCompleteRequest()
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
			switch (field.ID)
			{
				// Every field id falls through to here, so fields a peer adds are passed over
				// without breaking the read.
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("ArenaCompleteRequest");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
	}
}
