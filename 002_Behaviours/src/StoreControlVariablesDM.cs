using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Server-side store settings: how long (hours) the daily offers last before they refresh.
/// </summary>
[Serializable]
public class StoreControlVariablesDM : TAbstractBase, TBase
{
	public int dailyStoreRefreshHours;

	public StoreControlVariablesDM()
	{
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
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
					if (field.Type == TType.I32)
					{
						dailyStoreRefreshHours = iprot.ReadI32();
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
		TStruct struc = new TStruct("StoreControlVariablesDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "dailyStoreRefreshHours";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(dailyStoreRefreshHours);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
