/*
 * Describes an arena enemy group as a Thrift struct: a float delay plus an array of EnemyChunkDM
 * values. Read rebuilds the array by calling each chunk's own Read in stream order, and Write
 * walks the array and calls each chunk's Write. Setters mark __isset, and Write sends only marked
 * fields. The array also needs a non-null reference before it is sent.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A group of arena enemies: its chunks spawn spawnDelay seconds apart.
/// </summary>
[Serializable]
public class ArenaEnemyGroupDM : TAbstractBase, TBase
{
	/// <summary>
	/// Sent as a double and narrowed to float on read, so values such as 0.1 do not come back
	/// bit-for-bit.
	/// </summary>
	private float _spawnDelay;
	private EnemyChunkDM[] _arenaEnemyChunks;

	/// <summary>
	/// Read only raises flags; fields missing from the stream keep whatever this instance held
	/// before.
	/// </summary>
	public Isset __isset;

	public ArenaEnemyGroupDM()
	{
	}

	public float spawnDelay
	{
		get
		{
			return _spawnDelay;
		}
		set
		{
			__isset.spawnDelay = true;
			_spawnDelay = value;
		}
	}

	public EnemyChunkDM[] arenaEnemyChunks
	{
		get
		{
			return _arenaEnemyChunks;
		}
		set
		{
			__isset.arenaEnemyChunks = true;
			_arenaEnemyChunks = value;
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
					if (field.Type == TType.Double)
					{
						spawnDelay = (float)iprot.ReadDouble();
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
						// The array is sized from the list header's count. A count of 0 gives an
						// empty array that is still assigned and flagged.
						EnemyChunkDM[] _coll4 = new EnemyChunkDM[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							EnemyChunkDM _elem3 = new EnemyChunkDM();
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// Assigned only after every element has been read, so the old array stays
						// in place until the whole list has been parsed.
						arenaEnemyChunks = _coll4;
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
		TStruct struc = new TStruct("ArenaEnemyGroupDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (__isset.spawnDelay)
		{
			field.Name = "spawnDelay";
			field.Type = TType.Double;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(spawnDelay);
			oprot.WriteFieldEnd();
		}
		// Both checks are needed: assigning null through the setter still raises the flag, and the
		// null test stops Write from touching Length on it.
		if (arenaEnemyChunks != null && __isset.arenaEnemyChunks)
		{
			field.Name = "arenaEnemyChunks";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, arenaEnemyChunks.Length));
			// Elements are written in array order. A null element would make its own Write call
			// fail.
			foreach (EnemyChunkDM _iter5 in arenaEnemyChunks)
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
		public bool spawnDelay;
		public bool arenaEnemyChunks;
	}
}
