/*
 * Moves an enemy group's id and its array of chunks through Thrift. Each chunk is handed to
 * EnemyChunkDM's own Read and Write, so the nested struct is framed inside a list. The properties
 * raise each field's flag, and Write emits only fields that are flagged and non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A group of enemies a subwave spawns, chunk after chunk.
/// </summary>
[Serializable]
public class EnemyGroupDM : TAbstractBase, TBase
{
	private string _id;
	private EnemyChunkDM[] _enemyChunks;

	public Isset __isset;

	public EnemyGroupDM()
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

	public EnemyChunkDM[] enemyChunks
	{
		get
		{
			return _enemyChunks;
		}
		set
		{
			__isset.enemyChunks = true;
			_enemyChunks = value;
		}
	}

	public EnemyGroupDM(string id, EnemyChunkDM[] enemyChunks) : this()
	{
		this.id = id;
		this.enemyChunks = enemyChunks;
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
					if (field.Type == TType.List)
					{
						// The list header gives the element count. The array is sized to it and
						// each slot is filled by a fresh chunk reading itself, so a list of 0
						// gives an empty array rather than null.
						TList _list1 = iprot.ReadListBegin();
						EnemyChunkDM[] _coll4 = new EnemyChunkDM[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							EnemyChunkDM _elem3 = new EnemyChunkDM();
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// Assigned only after every element has been read, so an exception partway
						// through leaves the previous array in place.
						enemyChunks = _coll4;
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
		TStruct struc = new TStruct("EnemyGroupDM");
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
		if (enemyChunks != null && __isset.enemyChunks)
		{
			field.Name = "enemyChunks";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			// The header records Struct as the element type and the array length, which Read uses
			// to size its array.
			oprot.WriteListBegin(new TList(TType.Struct, enemyChunks.Length));
			foreach (EnemyChunkDM _iter5 in enemyChunks)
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
		public bool enemyChunks;
	}
}
