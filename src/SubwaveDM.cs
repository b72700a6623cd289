using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A group of enemies sent down one path of the map: when it starts within its wave (delay, seconds),
/// the time between two spawns and the enemy group it sends. hideSubWaveMarker hides its marker.
/// </summary>
[Serializable]
public class SubwaveDM : TAbstractBase, TBase
{
	private string _id;
	private string _pathName;
	private string _enemyGroupId;

	public int delay;
	public float spawnDelay;
	public bool hideSubWaveMarker;

	public SubwaveDM.Isset __isset;

	public SubwaveDM()
	{
	}

	public SubwaveDM(string id, string pathName, int delay, float spawnDelay, string enemyGroupId) : this()
	{
		this.id = id;
		this.pathName = pathName;
		this.delay = delay;
		this.spawnDelay = spawnDelay;
		this.enemyGroupId = enemyGroupId;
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

	public string pathName
	{
		get
		{
			return _pathName;
		}
		set
		{
			__isset.pathName = true;
			_pathName = value;
		}
	}

	public string enemyGroupId
	{
		get
		{
			return _enemyGroupId;
		}
		set
		{
			__isset.enemyGroupId = true;
			_enemyGroupId = value;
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
						pathName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						delay = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Double)
					{
						spawnDelay = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						enemyGroupId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Bool)
					{
						hideSubWaveMarker = iprot.ReadBool();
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
		TStruct struc = new TStruct("SubwaveDM");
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
		if (pathName != null && __isset.pathName)
		{
			field.Name = "pathName";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(pathName);
			oprot.WriteFieldEnd();
		}
		field.Name = "delay";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(delay);
		oprot.WriteFieldEnd();
		field.Name = "spawnDelay";
		field.Type = TType.Double;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(spawnDelay);
		oprot.WriteFieldEnd();
		if (enemyGroupId != null && __isset.enemyGroupId)
		{
			field.Name = "enemyGroupId";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(enemyGroupId);
			oprot.WriteFieldEnd();
		}
		field.Name = "hideSubWaveMarker";
		field.Type = TType.Bool;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(hideSubWaveMarker);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool pathName;
		public bool enemyGroupId;
	}
}
