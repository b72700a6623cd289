using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A gacha (draw). Its lots are the entries of gachaLotDM whose key equals lotKey; rewards, which is not
/// serialized, is filled by ClientDataModel.GachaPostProcess with every reward those lots can give.
/// </summary>
[Serializable]
public class GachaDM : TAbstractBase, TBase
{
	private string _id;
	private string _lotKey;

	public List<RewardItem> rewards;

	public GachaDM.Isset __isset;

	public GachaDM()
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

	public string lotKey
	{
		get
		{
			return _lotKey;
		}
		set
		{
			__isset.lotKey = true;
			_lotKey = value;
		}
	}

	public string subtitle
	{
		get
		{
			return AppLocalization.instance.Get(id + "_subtitle");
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
						lotKey = iprot.ReadString();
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
		TStruct struc = new TStruct("GachaDM");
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
		if (lotKey != null && __isset.lotKey)
		{
			field.Name = "lotKey";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(lotKey);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool lotKey;
	}
}
