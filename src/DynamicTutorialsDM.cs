/*
 * Carries one dynamic tutorial through Thrift: four string fields and a list of AssetBundleDataDM
 * popups under ID 5. The strings are id, groupKey and the light side and dark side mission ids.
 * Read loops until Stop, sets each field through its property so its Isset flag rises, and skips
 * unknown IDs and mismatched types. Write sends only fields that are both flagged and non-null.
 * DynamicTutorialsState looks tutorials up by id, passes over those with a non-empty groupKey in
 * CheckWave, matches the mission ids against the mission played on the chosen side, and shows
 * nothing when popups is null or empty.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A tutorial step shown as a series of popups. It belongs to a group (groupKey) and can be tied to
/// the light side or dark side mission it shows on.
/// </summary>
[Serializable]
public class DynamicTutorialsDM : TAbstractBase, TBase
{
	private string _id;
	private string _groupKey;
	/// <summary>
	/// Either mission id may be absent, and DynamicTutorialsState then compares the mission against
	/// null, which a non-empty mission id never equals.
	/// </summary>
	private string _lightside_missionId;
	private string _darkside_missionId;
	private AssetBundleDataDM[] _popups;

	public Isset __isset;

	public DynamicTutorialsDM()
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

	public string groupKey
	{
		get
		{
			return _groupKey;
		}
		set
		{
			__isset.groupKey = true;
			_groupKey = value;
		}
	}

	public string lightside_missionId
	{
		get
		{
			return _lightside_missionId;
		}
		set
		{
			__isset.lightside_missionId = true;
			_lightside_missionId = value;
		}
	}

	public string darkside_missionId
	{
		get
		{
			return _darkside_missionId;
		}
		set
		{
			__isset.darkside_missionId = true;
			_darkside_missionId = value;
		}
	}

	public AssetBundleDataDM[] popups
	{
		get
		{
			return _popups;
		}
		set
		{
			__isset.popups = true;
			_popups = value;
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
						groupKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						lightside_missionId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						darkside_missionId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						// Each element is built and read in stream order, so the popups keep their
						// order from the data model. A count of 0 gives an empty array, which
						// DynamicTutorialsState treats the same as a missing one.
						AssetBundleDataDM[] _coll4 = new AssetBundleDataDM[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							AssetBundleDataDM _elem3 = new AssetBundleDataDM();
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						popups = _coll4;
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
		TStruct struc = new TStruct("DynamicTutorialsDM");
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
		if (groupKey != null && __isset.groupKey)
		{
			field.Name = "groupKey";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(groupKey);
			oprot.WriteFieldEnd();
		}
		if (lightside_missionId != null && __isset.lightside_missionId)
		{
			field.Name = "lightside_missionId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(lightside_missionId);
			oprot.WriteFieldEnd();
		}
		if (darkside_missionId != null && __isset.darkside_missionId)
		{
			field.Name = "darkside_missionId";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(darkside_missionId);
			oprot.WriteFieldEnd();
		}
		// A null list is left out even when flagged, and an empty one is written as a zero-length
		// list.
		if (popups != null && __isset.popups)
		{
			field.Name = "popups";
			field.Type = TType.List;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, popups.Length));
			foreach (AssetBundleDataDM _iter5 in popups)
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
		public bool groupKey;
		public bool lightside_missionId;
		public bool darkside_missionId;
		public bool popups;
	}
}
