/*
 * Carries one 64-bit lastUpdate value as field 1 over a Thrift protocol, read and written by the
 * paired Read and Write. A freshly built request has the flag unset, so Write emits only the Stop
 * marker until lastUpdate is assigned.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Asks for the inbox when it changed after the given time.
/// </summary>
[Serializable]
public class InboxGetRequest : TAbstractBase, TBase
{
	private long _lastUpdate;

	public Isset __isset;

	public InboxGetRequest()
	{
	}

	public long lastUpdate
	{
		get
		{
			return this._lastUpdate;
		}
		set
		{
			this.__isset.lastUpdate = true;
			this._lastUpdate = value;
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
					if (field.Type == TType.I64)
					{
						// Assigning through the property raises __isset.lastUpdate, so a received
						// 0 counts as present and is written back.
						this.lastUpdate = iprot.ReadI64();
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
		TStruct struc = new TStruct("InboxGetRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// A long can't be null, so only the flag guards this field: an explicit 0 is sent, an
		// unassigned one is not.
		if (this.__isset.lastUpdate)
		{
			field.Name = "lastUpdate";
			field.Type = TType.I64;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(this.lastUpdate);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool lastUpdate;
	}
}
