/*
 * Carries one string, lcdToken, as Thrift field 1. Its setter raises the flag in __isset, and
 * Write sends the token only when it is flagged and non-null, so a request made without a token
 * writes an empty struct. Read takes the token only from id 1 with type String.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Login: opens the game session for the player signed in to the LCD platform.
/// </summary>
[Serializable]
public class LoginRequest : TAbstractBase, TBase
{
	private string _lcdToken;

	public Isset __isset;

	public LoginRequest()
	{
	}

	public string lcdToken
	{
		get
		{
			return this._lcdToken;
		}
		set
		{
			this.__isset.lcdToken = true;
			this._lcdToken = value;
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
			// Any other id, or id 1 with another type, is skipped and leaves lcdToken as it was.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						this.lcdToken = iprot.ReadString();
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
		TStruct struc = new TStruct("LoginRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.lcdToken != null && this.__isset.lcdToken)
		{
			field.Name = "lcdToken";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.lcdToken);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool lcdToken;
	}
}
