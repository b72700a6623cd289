using System;
using Thrift.Protocol;

/// <summary>
/// Moves the player to the other force side.
/// </summary>
[Serializable]
public class UserChangeForceSideRequest : TAbstractBase, TBase
{
	private ForceSide _forceSide;
	private string _facebookAccessToken;

	public Isset __isset;

	public UserChangeForceSideRequest()
	{
	}

	public ForceSide forceSide
	{
		get
		{
			return this._forceSide;
		}
		set
		{
			this.__isset.forceSide = true;
			this._forceSide = value;
		}
	}

	public string facebookAccessToken
	{
		get
		{
			return this._facebookAccessToken;
		}
		set
		{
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
					if (field.Type == TType.I32)
					{
						this.forceSide = (ForceSide)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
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
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("UserChangeForceSideRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.__isset.forceSide)
		{
			field.Name = "forceSide";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.forceSide);
			oprot.WriteFieldEnd();
		}
		if (this.facebookAccessToken != null && this.__isset.facebookAccessToken)
		{
			field.Name = "facebookAccessToken";
			field.Type = TType.String;
			field.ID = 2;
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
		public bool forceSide;
		public bool facebookAccessToken;
	}
}
