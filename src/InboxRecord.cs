/*
 * Reads and writes one message record over a Thrift protocol. The record holds a string id (field
 * 1), two enums sent as 32-bit integers (fields 2 and 3), a nested RewardItem struct (field 4) and
 * a userName string (field 5). Read walks the fields until Stop, assigning through the setters so
 * that each received member is flagged in __isset. Write emits the members in id order. A
 * reference member needs both a value and its flag to be written; an enum member needs only its
 * flag.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One inbox message: its reward, where it came from and who sent it.
/// </summary>
[Serializable]
public class InboxRecord : TAbstractBase, TBase
{
	private string _id;
	private InboxType _inboxType;
	private MessageSource _messageSource;
	private RewardItem _rewardItem;
	private string _userName;

	/// <summary>
	/// One flag per member, raised by its setter; Write uses them to tell an assigned value from a
	/// default.
	/// </summary>
	public Isset __isset;

	public InboxRecord()
	{
	}

	public string id
	{
		get
		{
			return this._id;
		}
		set
		{
			this.__isset.id = true;
			this._id = value;
		}
	}

	public InboxType inboxType
	{
		get
		{
			return this._inboxType;
		}
		set
		{
			this.__isset.inboxType = true;
			this._inboxType = value;
		}
	}

	public MessageSource messageSource
	{
		get
		{
			return this._messageSource;
		}
		set
		{
			this.__isset.messageSource = true;
			this._messageSource = value;
		}
	}

	public RewardItem rewardItem
	{
		get
		{
			return this._rewardItem;
		}
		set
		{
			this.__isset.rewardItem = true;
			this._rewardItem = value;
		}
	}

	public string userName
	{
		get
		{
			return this._userName;
		}
		set
		{
			this.__isset.userName = true;
			this._userName = value;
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
						this.id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						// The integer is cast with no range check, so a number the enum does not
						// name is kept as is and written back unchanged.
						this.inboxType = (InboxType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						this.messageSource = (MessageSource)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Struct)
					{
						// The nested reward's own Read consumes its fields up to its own Stop
						// marker before this loop reads the next field.
						this.rewardItem = new RewardItem();
						this.rewardItem.Read(iprot);
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						this.userName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Ids outside 1 to 5 are skipped together with their payload, which keeps the
				// stream aligned for the next field.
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
		TStruct struc = new TStruct("InboxRecord");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.id != null && this.__isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.id);
			oprot.WriteFieldEnd();
		}
		// An enum can't be null, so only the flag decides; an unassigned inboxType is left out
		// even though it holds the enum's zero value.
		if (this.__isset.inboxType)
		{
			field.Name = "inboxType";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.inboxType);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.messageSource)
		{
			field.Name = "messageSource";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.messageSource);
			oprot.WriteFieldEnd();
		}
		if (this.rewardItem != null && this.__isset.rewardItem)
		{
			field.Name = "rewardItem";
			field.Type = TType.Struct;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			this.rewardItem.Write(oprot);
			oprot.WriteFieldEnd();
		}
		if (this.userName != null && this.__isset.userName)
		{
			field.Name = "userName";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.userName);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool inboxType;
		public bool messageSource;
		public bool rewardItem;
		public bool userName;
	}
}
