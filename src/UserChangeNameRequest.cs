/*
 * Carries one name string as Thrift field 1, written only when the name property was assigned a
 * non-null value.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Sets the player's name.
/// </summary>
[Serializable]
public class UserChangeNameRequest : TAbstractBase, TBase
{
	private string _name;

	public Isset __isset;

	public UserChangeNameRequest()
	{
	}

	public string name
	{
		get
		{
			return this._name;
		}
		set
		{
			// Read also assigns through this setter, so a decoded name raises the flag and Write
			// sends it back out.
			this.__isset.name = true;
			this._name = value;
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
						this.name = iprot.ReadString();
					}
					else
					{
						// A field 1 of another wire type is skipped, and name keeps its earlier
						// value and flag.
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
		TStruct struc = new TStruct("UserChangeNameRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.name != null && this.__isset.name)
		{
			field.Name = "name";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.name);
			oprot.WriteFieldEnd();
		}
		// The Stop marker ends the struct, and Read's loop needs it to finish.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool name;
	}
}
