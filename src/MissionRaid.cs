using System;
using Thrift.Protocol;

/// <summary>
/// The raids of one mission difficulty in the current raid period: when the first one was made
/// (server time, milliseconds) and how many were made since. The period starts again with the
/// first raid after it ends.
/// </summary>
[Serializable]
public class MissionRaid : TAbstractBase, TBase
{
	public long firstTs;
	public int times;

	public MissionRaid()
	{
	}

	/// <summary>
	/// An unknown id, or a known id with another wire type, is skipped and leaves the member as it
	/// was.
	/// </summary>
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
					if (field.Type == TType.I64)
					{
						firstTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						times = iprot.ReadI32();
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
		TStruct struc = new TStruct("MissionRaid");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "firstTs";
		field.Type = TType.I64;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(firstTs);
		oprot.WriteFieldEnd();
		field.Name = "times";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(times);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
