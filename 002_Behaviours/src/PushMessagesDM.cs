using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Server-side push message: its type and localization key.
/// </summary>
[Serializable]
public class PushMessagesDM : TAbstractBase, TBase
{
	private string _localizationKey;

	public PushMessageType pushMessageType;

	public PushMessagesDM.Isset __isset;

	public PushMessagesDM()
	{
	}

	public string localizationKey
	{
		get
		{
			return _localizationKey;
		}
		set
		{
			__isset.localizationKey = true;
			_localizationKey = value;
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
				case 1:
					if (field.Type == TType.I32)
					{
						pushMessageType = (PushMessageType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						localizationKey = iprot.ReadString();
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
		TStruct struc = new TStruct("PushMessagesDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "pushMessageType";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)pushMessageType);
		oprot.WriteFieldEnd();
		if (localizationKey != null && __isset.localizationKey)
		{
			field.Name = "localizationKey";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(localizationKey);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool localizationKey;
	}
}
