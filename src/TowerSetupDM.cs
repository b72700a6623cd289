using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A set of towers that an arena mission starts with, drawn at random by weight.
/// </summary>
[Serializable]
public class TowerSetupDM : TAbstractBase, TBase
{
	private string _id;
	private ArenaTowerSetupDetail[] _towerSetupDetails;

	public float weight;

	public TowerSetupDM.Isset __isset;

	public TowerSetupDM()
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

	public ArenaTowerSetupDetail[] towerSetupDetails
	{
		get
		{
			return _towerSetupDetails;
		}
		set
		{
			__isset.towerSetupDetails = true;
			_towerSetupDetails = value;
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
					if (field.Type == TType.Double)
					{
						weight = (float)iprot.ReadDouble();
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
						ArenaTowerSetupDetail[] _v1 = new ArenaTowerSetupDetail[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							ArenaTowerSetupDetail _elem4 = new ArenaTowerSetupDetail();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						towerSetupDetails = _v1;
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
		TStruct struc = new TStruct("TowerSetupDM");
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
		field.Name = "weight";
		field.Type = TType.Double;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(weight);
		oprot.WriteFieldEnd();
		if (towerSetupDetails != null && __isset.towerSetupDetails)
		{
			field.Name = "towerSetupDetails";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, towerSetupDetails.Length));
			foreach (ArenaTowerSetupDetail _iter5 in towerSetupDetails)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool towerSetupDetails;
	}
}
