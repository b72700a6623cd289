/*
 * Reads and writes an attack-sound entry as a Thrift struct: a string id as field 1 and a list of
 * AttackSoundData as field 2. Each property setter marks its flag in __isset, and Write emits a
 * field only when that flag is set and the value is non-null, so a field never assigned is left
 * out instead of written empty. Read fills the properties through those setters, so every field it
 * reads counts as set.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A set of attack sounds: one entry of data is picked at random each time the attack plays.
/// </summary>
[Serializable]
public class AttackSoundDM : TAbstractBase, TBase
{
	private string _id;
	private AttackSoundData[] _data;

	public Isset __isset;

	public AttackSoundDM()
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

	public AttackSoundData[] data
	{
		get
		{
			return _data;
		}
		set
		{
			__isset.data = true;
			_data = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			// The Stop field ends the struct; until then fields can arrive in any order.
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					// A field whose ID matches but whose type does not is skipped, so the property
					// and its flag keep their earlier state.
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
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						// The array is sized from the list header's count, and each element parses
						// itself from the stream in order.
						AttackSoundData[] _coll4 = new AttackSoundData[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							AttackSoundData _elem3 = new AttackSoundData();
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						data = _coll4;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Unknown field IDs are skipped whole, so a sender with extra fields can still be
				// read.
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
		TStruct struc = new TStruct("AttackSoundDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Assigning null marks id as set, but this check still keeps it out of the output.
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (data != null && __isset.data)
		{
			field.Name = "data";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			// The header promises data.Length struct elements, which must match the elements
			// written below.
			oprot.WriteListBegin(new TList(TType.Struct, data.Length));
			foreach (AttackSoundData _iter5 in data)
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
		public bool data;
	}
}
