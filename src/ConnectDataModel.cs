/*
 * Carries the data model's version, hash and asset URL as a Thrift struct that Read fills field by
 * field from a TProtocol and Write emits. Setters flag each member in __isset, Read assigns
 * through those setters, and Write emits only flagged members, so a field that was never read or
 * set is left out.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The data model's config: its version, its hash (lowercase hex MD5 of the data model file) and the URL of its assets.
/// </summary>
[Serializable]
public class ConnectDataModel : TAbstractBase, TBase
{
	private int _version;
	private string _hash;
	private string _assetUrl;

	public Isset __isset;

	public ConnectDataModel()
	{
	}

	public int version
	{
		get
		{
			return this._version;
		}
		set
		{
			this.__isset.version = true;
			this._version = value;
		}
	}

	public string hash
	{
		get
		{
			return this._hash;
		}
		set
		{
			this.__isset.hash = true;
			this._hash = value;
		}
	}

	public string assetUrl
	{
		get
		{
			return this._assetUrl;
		}
		set
		{
			this.__isset.assetUrl = true;
			this._assetUrl = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Reads until the Stop field. Fields with a wrong type and fields with unknown ids are
		// skipped, leaving the member and its flag untouched.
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
						this.version = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.hash = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						this.assetUrl = iprot.ReadString();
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
		TStruct struc = new TStruct("ConnectDataModel");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// version is an int, so only the flag decides: an unset version is left out rather than
		// written as 0.
		if (this.__isset.version)
		{
			field.Name = "version";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.version);
			oprot.WriteFieldEnd();
		}
		// A null string is omitted even when its flag is true, and so is an unset one.
		if (this.hash != null && this.__isset.hash)
		{
			field.Name = "hash";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.hash);
			oprot.WriteFieldEnd();
		}
		if (this.assetUrl != null && this.__isset.assetUrl)
		{
			field.Name = "assetUrl";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.assetUrl);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool version;
		public bool hash;
		public bool assetUrl;
	}
}
