/*
 * Carries one tower class and its relic slots across the Thrift wire. Read loops over fields until
 * Stop, filling id from an I32 and relics from a list of RelicEquipSlot structs. Write always
 * sends id, but sends relics only when the array is non-null and its flag is set. Assigning
 * relics, including from Read, sets that flag, so a decoded object writes its relics back.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// One tower class of the player on a force side, with the relics equipped on it.
/// </summary>
[Serializable]
public class TowerClassInfo : TAbstractBase, TBase
{
	private RelicEquipSlot[] _relics;

	/// <summary>
	/// Has no isset flag, so Write always sends it; left unset it is 0, the first TowerClass value.
	/// </summary>
	public TowerClass id;

	public TowerClassInfo.Isset __isset;

	public TowerClassInfo()
	{
	}

	public RelicEquipSlot[] relics
	{
		get
		{
			return _relics;
		}
		set
		{
			__isset.relics = true;
			_relics = value;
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
					if (field.Type == TType.I32)
					{
						// The cast does not check range, so an unknown number is kept as an
						// unnamed TowerClass value.
						id = (TowerClass)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						// A count of 0 gives an empty array, which is still flagged and later
						// written as an empty list.
						RelicEquipSlot[] _v2 = new RelicEquipSlot[_list1.Count];
						for (int _i3 = 0; _i3 < _list1.Count; ++_i3)
						{
							RelicEquipSlot _elem4 = new RelicEquipSlot();
							_elem4.Read(iprot);
							_v2[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						relics = _v2;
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
		TStruct struc = new TStruct("TowerClassInfo");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "id";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)id);
		oprot.WriteFieldEnd();
		if (relics != null && __isset.relics)
		{
			field.Name = "relics";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, relics.Length));
			foreach (RelicEquipSlot _iter5 in relics)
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
		public bool relics;
	}
}
