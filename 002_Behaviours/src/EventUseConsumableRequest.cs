using System;
using Thrift.Protocol;

/// <summary>
/// Spends a consumable during an event battle.
/// </summary>
[Serializable]
public class EventUseConsumableRequest : TAbstractBase, TBase
{
	private string _eventId;
	private string _consumableId;
	private int _lives;

	public Isset __isset;

	public EventUseConsumableRequest()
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

	public string consumableId
	{
		get
		{
			return this._consumableId;
		}
		set
		{
			this.__isset.consumableId = true;
			this._consumableId = value;
		}
	}

	public int lives
	{
		get
		{
			return this._lives;
		}
		set
		{
			this.__isset.lives = true;
			this._lives = value;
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
				case 2:
					if (field.Type == TType.String)
					{
						this.consumableId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						this.lives = iprot.ReadI32();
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
		TStruct struc = new TStruct("EventUseConsumableRequest");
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
		if (this.consumableId != null && this.__isset.consumableId)
		{
			field.Name = "consumableId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.consumableId);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.lives)
		{
			field.Name = "lives";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.lives);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool eventId;
		public bool consumableId;
		public bool lives;
	}
}
