/*
 * Carries one skill's damage per enemy type through Thrift. Read walks the fields until Stop and
 * takes field 1 as a list of DamageTypeStruct, each of which reads itself from the same protocol.
 * Read skips every other ID or wire type, and Write sends the list back under ID 1. The property
 * setter raises the Isset flag, and Write checks that flag together with non-null, so an array
 * never assigned is left out. The damage dictionary is neither read nor written here.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The damage of a skill by enemy type. damagePerTypeArray is what is read; PostProcess turns it
/// into the damage lookup.
/// </summary>
[Serializable]
public class DamageTypeSkillDM : TAbstractBase, TBase
{
	private DamageTypeStruct[] _damagePerTypeArray;

	/// <summary>
	/// Built by ClientDataModel.PostProcess from damagePerTypeArray.
	/// </summary>
	public Dictionary<EnemyType, float> damage;

	public Isset __isset;

	public DamageTypeSkillDM()
	{
	}

	public DamageTypeStruct[] damagePerTypeArray
	{
		get
		{
			return _damagePerTypeArray;
		}
		set
		{
			__isset.damagePerTypeArray = true;
			_damagePerTypeArray = value;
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
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						// The array takes its size from the list header: a count of 3 gives three
						// slots, filled in stream order.
						DamageTypeStruct[] _coll4 = new DamageTypeStruct[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							DamageTypeStruct _elem3 = new DamageTypeStruct();
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// Assigned through the property so that the Isset flag is raised for
						// Write.
						damagePerTypeArray = _coll4;
					}
					else
					{
						// A field 1 of another wire type is skipped, and the array keeps its
						// earlier value.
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
		TStruct struc = new TStruct("DamageTypeSkillDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (damagePerTypeArray != null && __isset.damagePerTypeArray)
		{
			field.Name = "damagePerTypeArray";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// The header records element type Struct and the array length, which Read uses to size
			// its array.
			oprot.WriteListBegin(new TList(TType.Struct, damagePerTypeArray.Length));
			foreach (DamageTypeStruct _iter5 in damagePerTypeArray)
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
		public bool damagePerTypeArray;
	}
}
