/*
 * Empty reply body. Read consumes every incoming field through the skip path until the stop
 * marker, and Write sends only struct begin, stop and end, so nothing is kept between the two.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// What the server gives back for an arena battle.
/// </summary>
[Serializable]
public class ArenaCompleteResponseObject : TAbstractBase, TBase
{
	public Isset __isset;

	public ArenaCompleteResponseObject()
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
		TStruct struc = new TStruct("ArenaCompleteResponseObject");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
	}
}
