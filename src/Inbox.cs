/*
 * Holds the inbox as a Thrift struct: a 64-bit lastUpdate value and a list of InboxRecord structs,
 * each of which reads and writes itself. Read builds a fresh array sized from the list header and
 * fills it element by element. Write emits each member only once its property has been assigned.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The player's inbox: gifts, rewards and requests, and when it last changed.
/// </summary>
[Serializable]
public class Inbox : TAbstractBase, TBase
{
	private long _lastUpdate;
	private InboxRecord[] _messages;

	public Isset __isset;

	public Inbox()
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

	public InboxRecord[] messages
	{
		get
		{
			return this._messages;
		}
		set
		{
			this.__isset.messages = true;
			this._messages = value;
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
						this.lastUpdate = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						InboxRecord[] value;
						TList _list1 = iprot.ReadListBegin();
						// The array is sized from the count in the list header and replaces the
						// previous messages whole; an empty list gives an empty array, not null.
						value = new InboxRecord[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							InboxRecord _elem3;
							_elem3 = new InboxRecord();
							_elem3.Read(iprot);
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						this.messages = value;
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
		TStruct struc = new TStruct("Inbox");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// lastUpdate is a value type, so only the flag decides: an inbox whose lastUpdate was
		// never set leaves field 1 out, while one set to 0 writes it.
		if (this.__isset.lastUpdate)
		{
			field.Name = "lastUpdate";
			field.Type = TType.I64;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(this.lastUpdate);
			oprot.WriteFieldEnd();
		}
		if (this.messages != null && this.__isset.messages)
		{
			field.Name = "messages";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.messages.Length));
			foreach (InboxRecord _iter4 in this.messages)
			{
				_iter4.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool lastUpdate;
		public bool messages;
	}
}
