/*
 * Serializes a debris entry with Thrift in five fields. IDs 1 to 3 fill id, bundleId and
 * assetName, which are not declared here and come from the AssetDM base. IDs 4 and 5 fill the name
 * and description keys, and Read skips unknown IDs and fields of the wrong type. Write treats the
 * fields differently: the inherited strings go out whenever they are non-null, bundleId always
 * goes out, and name and description go out only when they were set through their properties and
 * are non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Debris that blocks a tower spot until it is destroyed. name and description are localization
/// keys.
/// </summary>
[Serializable]
public class DebrisEntityDM : AssetDM, TAbstractBase, TBase
{
	private string _name;
	private string _description;

	public Isset __isset;

	public DebrisEntityDM()
	{
	}

	public string name
	{
		get
		{
			return _name;
		}
		set
		{
			__isset.name = true;
			_name = value;
		}
	}

	public string description
	{
		get
		{
			return _description;
		}
		set
		{
			__isset.description = true;
			_description = value;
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
						// The inherited members have no Isset flags in this class, which is why
						// Write tests them only for null.
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						bundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						name = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						description = iprot.ReadString();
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
		TStruct struc = new TStruct("DebrisEntityDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		// Written unconditionally, so an entry read without field 2 writes back its default value.
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		if (assetName != null)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		// Requires both the flag and non-null, because a null assigned through the setter still
		// raises the flag.
		if (name != null && __isset.name)
		{
			field.Name = "name";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(name);
			oprot.WriteFieldEnd();
		}
		if (description != null && __isset.description)
		{
			field.Name = "description";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(description);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		/// <summary>
		/// These flags cover only this class's own fields, not the inherited ones.
		/// </summary>
		public bool name;
		public bool description;
	}
}
