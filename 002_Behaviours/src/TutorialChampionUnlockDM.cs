using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Server-side tutorial table: the champion the tutorial gives and the mission where it does.
/// </summary>
[Serializable]
public class TutorialChampionUnlockDM : TAbstractBase, TBase
{
	private string _championId;
	private string _missionId;


	public TutorialChampionUnlockDM.Isset __isset;

	public TutorialChampionUnlockDM()
	{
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

	public string missionId
	{
		get
		{
			return _missionId;
		}
		set
		{
			__isset.missionId = true;
			_missionId = value;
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
						championId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						missionId = iprot.ReadString();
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
		TStruct struc = new TStruct("TutorialChampionUnlockDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (championId != null && __isset.championId)
		{
			field.Name = "championId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(championId);
			oprot.WriteFieldEnd();
		}
		if (missionId != null && __isset.missionId)
		{
			field.Name = "missionId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool championId;
		public bool missionId;
	}
}
