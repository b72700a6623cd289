using System;
using Thrift.Protocol;

/// <summary>
/// The header of the data model file. Nothing reads from it yet, so it carries no fields.
/// </summary>
[Serializable]
public class DataModelInfo : TAbstractBase, TBase
{
	public DataModelInfo()
	{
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
			TProtocolUtil.Skip(iprot, field.Type);
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("DataModelInfo");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
