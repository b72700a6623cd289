/*
 * Carries one optional string, the event id, to and from a Thrift protocol. Setting eventId
 * through its property marks it in __isset. Write emits field 1 only when it is both marked and
 * non-null, and Read assigns through the same property, so a request that is read and then written
 * keeps the same field.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Enters an arena event: asks for the player's data in it.
/// </summary>
[Serializable]
public class ArenaLandRequest : TAbstractBase, TBase
{
	private string _eventId;

	/// <summary>
	/// Flags which fields were assigned. A new instance has none, so writing it yields an empty
	/// struct.
	/// </summary>
	public Isset __isset;

	public ArenaLandRequest()
	{
	}

	public string eventId
	{
		get
		{
			return this._eventId;
		}
		set
		{
			this.__isset.eventId = true;
			this._eventId = value;
		}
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
				case 1:
					if (field.Type == TType.String)
					{
						this.eventId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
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
		TStruct struc = new TStruct("ArenaLandRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.eventId != null && this.__isset.eventId)
		{
			field.Name = "eventId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.eventId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool eventId;
	}
}
