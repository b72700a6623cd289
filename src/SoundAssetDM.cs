using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A sound of an effect asset: its asset, when it starts, a delay and, for a loop, how long it repeats
/// (0 or less plays it once).
/// </summary>
[Serializable]
public class SoundAssetDM : TAbstractBase, TBase
{
	private string _soundAssetName;

	public int soundAssetBundleId;
	public SoundAssetStart soundAssetStart;
	public float delaySeconds;
	public float loopDuration;

	public SoundAssetDM.Isset __isset;

	public SoundAssetDM()
	{
	}

	public string soundAssetName
	{
		get
		{
			return _soundAssetName;
		}
		set
		{
			__isset.soundAssetName = true;
			_soundAssetName = value;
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
						soundAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						soundAssetBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						soundAssetStart = (SoundAssetStart)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Double)
					{
						delaySeconds = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Double)
					{
						loopDuration = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("SoundAssetDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (soundAssetName != null && __isset.soundAssetName)
		{
			field.Name = "soundAssetName";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(soundAssetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "soundAssetBundleId";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(soundAssetBundleId);
		oprot.WriteFieldEnd();
		field.Name = "soundAssetStart";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)soundAssetStart);
		oprot.WriteFieldEnd();
		field.Name = "delaySeconds";
		field.Type = TType.Double;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(delaySeconds);
		oprot.WriteFieldEnd();
		field.Name = "loopDuration";
		field.Type = TType.Double;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(loopDuration);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool soundAssetName;
	}
}
