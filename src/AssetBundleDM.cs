using System;
using Thrift.Protocol;

/// <summary>
/// An asset bundle the client can download, keyed by its bundle id in the data model's table. The
/// asset bundle manager only needs the table's keys, so the entry carries no fields.
/// </summary>
[Serializable]
public class AssetBundleDM : TAbstractBase, TBase
{
	public AssetBundleDM()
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
		TStruct struc = new TStruct("AssetBundleDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
