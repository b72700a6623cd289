/*
 * Carries one day id to and from Thrift. Write emits field 1 as a string only when dayId is
 * non-null and was assigned through its setter. Read fills it back through the same setter, so the
 * isset flag follows. Fields with other ids or wire types are skipped, so the reader tolerates
 * extra data.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Collects the rewards of a finished event day.
/// </summary>
[Serializable]
public class EventGetLastDayRewardsRequest : TAbstractBase, TBase
{
	private string _dayId;

	public Isset __isset;

	public EventGetLastDayRewardsRequest()
	{
	}

	public string dayId
	{
		get
		{
			return this._dayId;
		}
		set
		{
			// Setting the flag, even to null, is what lets Write consider the field; a null value
			// is still left out.
			this.__isset.dayId = true;
			this._dayId = value;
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
						this.dayId = iprot.ReadString();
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
		TStruct struc = new TStruct("EventGetLastDayRewardsRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.dayId != null && this.__isset.dayId)
		{
			field.Name = "dayId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.dayId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool dayId;
	}
}
