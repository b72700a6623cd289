using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The dialog a champion speaks when a wave starts: the localization keys of its lines and its sound.
/// championDM is not serialized: ClientDataModel.MissionsPostProcess links it from championId.
/// </summary>
[Serializable]
public class WaveDialogDM : TAbstractBase, TBase
{
	private string _id;
	private string _championId;
	private string[] _localizationTexts;
	private string _soundId;

	public ChampionDM championDM;

	public WaveDialogDM.Isset __isset;

	public WaveDialogDM()
	{
	}

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			__isset.id = true;
			_id = value;
		}
	}

	public string championId
	{
		get
		{
			return _championId;
		}
		set
		{
			__isset.championId = true;
			_championId = value;
		}
	}

	public string[] localizationTexts
	{
		get
		{
			return _localizationTexts;
		}
		set
		{
			__isset.localizationTexts = true;
			_localizationTexts = value;
		}
	}

	public string soundId
	{
		get
		{
			return _soundId;
		}
		set
		{
			__isset.soundId = true;
			_soundId = value;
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
					if (field.Type == TType.String)
					{
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						championId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						string[] _v1 = new string[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							string _elem4 = iprot.ReadString();
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						localizationTexts = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						soundId = iprot.ReadString();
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
		TStruct struc = new TStruct("WaveDialogDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (championId != null && __isset.championId)
		{
			field.Name = "championId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(championId);
			oprot.WriteFieldEnd();
		}
		if (localizationTexts != null && __isset.localizationTexts)
		{
			field.Name = "localizationTexts";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, localizationTexts.Length));
			foreach (string _iter5 in localizationTexts)
			{
				oprot.WriteString(_iter5);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (soundId != null && __isset.soundId)
		{
			field.Name = "soundId";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(soundId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool championId;
		public bool localizationTexts;
		public bool soundId;
	}
}
