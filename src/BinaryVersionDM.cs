using System;
using Thrift.Protocol;

/// <summary>
/// A client binary version the data model knows. Nothing reads from it yet, so it carries no
/// fields.
/// </summary>
[Serializable]
public class BinaryVersionDM : TAbstractBase, TBase
{
	public BinaryVersionDM()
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
		TStruct struc = new TStruct("BinaryVersionDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
