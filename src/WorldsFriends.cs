/*
 * Reads and writes, through a Thrift protocol, a map from world id strings to WorldFriends records
 * as field 1, named "worlds". Read builds a new Dictionary and assigns it through the setter,
 * which flags the field in __isset. Write emits the map only when it is flagged and non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The playing friends shown on each world, by world id.
/// </summary>
[Serializable]
public class WorldsFriends : TAbstractBase, TBase
{
	private Dictionary<string, WorldFriends> _worlds;

	public Isset __isset;

	public WorldsFriends()
	{
	}

	public Dictionary<string, WorldFriends> worlds
	{
		get
		{
			return this._worlds;
		}
		set
		{
			this.__isset.worlds = true;
			this._worlds = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			// Fields are read until the stop marker; any field other than a map with ID 1 is
			// skipped.
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.Map)
					{
						Dictionary<string, WorldFriends> value;
						TMap _map1 = iprot.ReadMapBegin();
						// Capacity comes from the header count; a repeated key overwrites the
						// earlier entry through the indexer, so the dictionary can hold fewer
						// entries than the count.
						value = new Dictionary<string, WorldFriends>(_map1.Count);
						for (int _i2 = 0; _i2 < _map1.Count; _i2++)
						{
							string _key3;
							// Each entry is a key string followed by a nested WorldFriends struct,
							// read in that order.
							_key3 = iprot.ReadString();
							WorldFriends _val4;
							_val4 = new WorldFriends();
							_val4.Read(iprot);
							value[_key3] = _val4;
						}
						iprot.ReadMapEnd();
						this.worlds = value;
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
		TStruct struc = new TStruct("WorldsFriends");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.worlds != null && this.__isset.worlds)
		{
			field.Name = "worlds";
			field.Type = TType.Map;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// The header gives string keys, struct values and the entry count; each entry is then
			// written as its key followed by its value.
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, this.worlds.Count));
			foreach (KeyValuePair<string, WorldFriends> _iter5 in this.worlds)
			{
				oprot.WriteString(_iter5.Key);
				_iter5.Value.Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool worlds;
	}
}
