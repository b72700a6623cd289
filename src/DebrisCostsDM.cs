/*
 * Reads and writes the debris cost array as a Thrift struct with one field, ID 1, which is a list
 * of I32 values kept in stream order. Read skips every other ID and any field 1 of another type.
 * Write leaves the field out unless the array was assigned through the property and is non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The cost of destroying debris: entry n is the cost of the (n+1)th debris of a battle, and the last
/// entry repeats for the rest.
/// </summary>
[Serializable]
public class DebrisCostsDM : TAbstractBase, TBase
{
	private int[] _debrisCosts;

	public Isset __isset;

	public DebrisCostsDM()
	{
	}

	public int[] debrisCosts
	{
		get
		{
			return _debrisCosts;
		}
		set
		{
			__isset.debrisCosts = true;
			_debrisCosts = value;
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
						// Sized from the header count, so a list of 0 gives an empty array rather
						// than null, and the setter still raises the flag.
						int[] _coll4 = new int[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							int _elem3 = iprot.ReadI32();
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						debrisCosts = _coll4;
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
		TStruct struc = new TStruct("DebrisCostsDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (debrisCosts != null && __isset.debrisCosts)
		{
			field.Name = "debrisCosts";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// An empty array still writes an empty list, so reading it back yields an empty array
			// rather than null.
			oprot.WriteListBegin(new TList(TType.I32, debrisCosts.Length));
			foreach (int _iter5 in debrisCosts)
			{
				oprot.WriteI32(_iter5);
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
		public bool debrisCosts;
	}
}
