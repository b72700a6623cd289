/*
 * Holds an enum status (field 1, i32) and a previous account name (field 2, string). Both setters
 * raise flags. Write sends status on its flag alone, since an enum cannot be null, and sends the
 * name only when its flag is up and it is not null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The link state of a Facebook account and the name of the game account linked to it before.
/// </summary>
[Serializable]
public class UserGetAccountResponseObject : TAbstractBase, TBase
{
	private GetAccountResponseStatus _status;
	private string _previousAccountName;

	public Isset __isset;

	public UserGetAccountResponseObject()
	{
	}

	public GetAccountResponseStatus status
	{
		get
		{
			return this._status;
		}
		set
		{
			this.__isset.status = true;
			this._status = value;
		}
	}

	public string previousAccountName
	{
		get
		{
			return this._previousAccountName;
		}
		set
		{
			this.__isset.previousAccountName = true;
			this._previousAccountName = value;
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
					if (field.Type == TType.I32)
					{
						// The cast keeps any i32 as it came, including numbers for which the enum
						// names no member.
						this.status = (GetAccountResponseStatus)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.previousAccountName = iprot.ReadString();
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
		TStruct struc = new TStruct("UserGetAccountResponseObject");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// An unset status is left out even though it reads as the enum's zero value; once set,
		// even zero is written.
		if (this.__isset.status)
		{
			field.Name = "status";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// Status is written as its underlying int, so a status that is read and rewritten
			// keeps the same number.
			oprot.WriteI32((int)this.status);
			oprot.WriteFieldEnd();
		}
		// A previousAccountName set to null stays flagged but is still left out.
		if (this.previousAccountName != null && this.__isset.previousAccountName)
		{
			field.Name = "previousAccountName";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.previousAccountName);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool status;
		public bool previousAccountName;
	}
}
