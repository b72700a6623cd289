/*
 * Holds two integer frenzy point values as a Thrift struct, with field IDs 1 and 2. Setting a
 * property marks it in __isset, and Write emits only marked fields, so an instance that is never
 * assigned serialises as an empty struct with just the Stop marker.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The frenzy points an arena enemy gives when killed, with or without a timer.
/// </summary>
[Serializable]
public class ArenaEnemyFrenzyPointsDM : TAbstractBase, TBase
{
	private int _normalFrenzy;
	private int _timedFrenzy;

	/// <summary>
	/// These flags decide what Write sends. Read only ever sets them, so a value from an earlier
	/// read survives when a later stream lacks that field.
	/// </summary>
	public Isset __isset;

	public ArenaEnemyFrenzyPointsDM()
	{
	}

	public int normalFrenzy
	{
		get
		{
			return _normalFrenzy;
		}
		set
		{
			__isset.normalFrenzy = true;
			_normalFrenzy = value;
		}
	}

	public int timedFrenzy
	{
		get
		{
			return _timedFrenzy;
		}
		set
		{
			__isset.timedFrenzy = true;
			_timedFrenzy = value;
		}
	}

	/// <summary>
	/// Both fields must arrive as I32. For example, field 2 sent as a string is skipped, and
	/// timedFrenzy keeps its old value and flag.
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
					if (field.Type == TType.I32)
					{
						normalFrenzy = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						timedFrenzy = iprot.ReadI32();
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
	/// One TField is reused for both fields; each block sets name, type and ID before writing, so
	/// the order of the blocks does not matter to correctness.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("ArenaEnemyFrenzyPointsDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (__isset.normalFrenzy)
		{
			field.Name = "normalFrenzy";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(normalFrenzy);
			oprot.WriteFieldEnd();
		}
		if (__isset.timedFrenzy)
		{
			field.Name = "timedFrenzy";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(timedFrenzy);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool normalFrenzy;
		public bool timedFrenzy;
	}
}
