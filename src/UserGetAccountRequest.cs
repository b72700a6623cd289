/*
 * Carries a Facebook access token as Thrift field 1; the setter raises a flag, and Write checks
 * that flag along with a null test before sending the token.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Asks which game account is linked on the LCD platform to a Facebook account.
/// </summary>
[Serializable]
public class UserGetAccountRequest : TAbstractBase, TBase
{
	private string _facebookAccessToken;

	public Isset __isset;

	public UserGetAccountRequest()
	{
	}

	public string facebookAccessToken
	{
		get
		{
			return this._facebookAccessToken;
		}
		set
		{
			// Once raised, the flag stays up, so a token set back to null is left out only because
			// of Write's null check.
			this.__isset.facebookAccessToken = true;
			this._facebookAccessToken = value;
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
						this.facebookAccessToken = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default:
					// Ids other than 1 are skipped by their wire type, so the stream stays aligned
					// for the next field.
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("UserGetAccountRequest");
		oprot.WriteStructBegin(struc);
		// One TField is reused, and its name, type and id are all set before WriteFieldBegin.
		TField field = new TField();
		if (this.facebookAccessToken != null && this.__isset.facebookAccessToken)
		{
			field.Name = "facebookAccessToken";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.facebookAccessToken);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool facebookAccessToken;
	}
}
