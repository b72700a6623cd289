/*
 * Defines a Thrift struct with no fields: Read consumes and skips every incoming field up to the
 * stop marker, discarding whatever the server sends, and Write emits only an empty struct.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// What the server gives back for a challenge battle.
/// </summary>
[Serializable]
public class EventChallengeCompleteResponseObject : TAbstractBase, TBase
{
	public Isset __isset;

	public EventChallengeCompleteResponseObject()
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
		TStruct struc = new TStruct("EventChallengeCompleteResponseObject");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Empty, as there are no members to flag.
	/// </summary>
	[Serializable]
	public struct Isset
	{
	}
}
