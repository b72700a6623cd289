using System;
using Thrift.Protocol;

/// <summary>
/// The player's towers on one force side: the class entries with their equipped relics, and the side's
/// shared tower level and experience.
/// </summary>
[Serializable]
public class ForceSideTowers : TAbstractBase, TBase
{
	private TowerClassInfo[] _towers;

	public int level;
	public int xp;

	public ForceSideTowers.Isset __isset;

	public ForceSideTowers()
	{
	}

	public TowerClassInfo[] towers
	{
		get
		{
			return _towers;
		}
		set
		{
			__isset.towers = true;
			_towers = value;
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
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						TowerClassInfo[] _v1 = new TowerClassInfo[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							TowerClassInfo _elem4 = new TowerClassInfo();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						towers = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						level = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						xp = iprot.ReadI32();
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
		TStruct struc = new TStruct("ForceSideTowers");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (towers != null && __isset.towers)
		{
			field.Name = "towers";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, towers.Length));
			foreach (TowerClassInfo _iter5 in towers)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		field.Name = "level";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(level);
		oprot.WriteFieldEnd();
		field.Name = "xp";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(xp);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool towers;
	}
}
