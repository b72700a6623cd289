using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A sound that is not tied to an entity (wave dialogs, crowds, spot sounds), by asset name and bundle.
/// </summary>
[Serializable]
public class GeneralSoundDM : TAbstractBase, TBase
{
	private string _assetName;

	public int bundleId;

	public GeneralSoundDM.Isset __isset;

	public GeneralSoundDM()
	{
	}

	public string assetName
	{
		get
		{
			return _assetName;
		}
		set
		{
			__isset.assetName = true;
			_assetName = value;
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
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						bundleId = iprot.ReadI32();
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
		TStruct struc = new TStruct("GeneralSoundDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (assetName != null && __isset.assetName)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool assetName;
	}
}
