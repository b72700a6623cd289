using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A countdown shown in the interface, ending at endDate (a date string read with
/// TimeUtility.StringToMillisecondsTs).
/// </summary>
[Serializable]
public class TimerDM : TAbstractBase, TBase
{
	private string _endDate;

	public TimerDM.Isset __isset;

	public TimerDM()
	{
	}

	public string endDate
	{
		get
		{
			return _endDate;
		}
		set
		{
			__isset.endDate = true;
			_endDate = value;
		}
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
				case 2:
					if (field.Type == TType.String)
					{
						endDate = iprot.ReadString();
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

	/// <summary>
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("TimerDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (endDate != null && __isset.endDate)
		{
			field.Name = "endDate";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(endDate);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool endDate;
	}
}
