/*
 * Carries the id of one relic to sell as a single optional Thrift string field. The Isset flag,
 * set by the property, decides whether Write emits it.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class RelicSellRequest : TAbstractBase, TBase
{
	private string _relicId;

	public RelicSellRequest.Isset __isset;

	public RelicSellRequest()
	{
	}

	public string relicId
	{
		get
		{
			return this._relicId;
		}
		set
		{
			this.__isset.relicId = true;
			this._relicId = value;
		}
	}

	public void Read( TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField tfield = iprot.ReadFieldBegin();
			bool type = tfield.Type == TType.Stop;
			if (type)
			{
				break;
			}
			// Only field 1 is read; any other ID is skipped, and so is field 1 with a non-string
			// type.
			short id = tfield.ID;
			if (id != 1)
			{
				TProtocolUtil.Skip(iprot, tfield.Type);
			}
			else
			{
				bool flag = tfield.Type == TType.String;
				if (flag)
				{
					this.relicId = iprot.ReadString();
				}
				else
				{
					TProtocolUtil.Skip(iprot, tfield.Type);
				}
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write( TProtocol oprot)
	{
		TStruct struc = new TStruct("RelicSellRequest");
		oprot.WriteStructBegin(struc);
		TField field = default(TField);
		// With relicId unset or null, the struct goes out with only the stop marker and carries no
		// fields.
		bool flag = this.relicId != null && this.__isset.relicId;
		if (flag)
		{
			field.Name = "relicId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.relicId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool relicId;
	}
}
