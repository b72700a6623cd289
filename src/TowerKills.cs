/*
 * Serializes the kills of one tower class as two string-to-int maps, enemies and spawns, inherited
 * through KillSummary. Read replaces a map wholesale whenever its field arrives as a map. Write
 * sends each map only when it is not null. There are no isset flags, so an empty map still goes
 * out with a count of 0.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The kills of one tower class during the mission.
/// </summary>
[Serializable]
public class TowerKills : KillSummary, TAbstractBase, TBase
{
	/// <summary>
	/// Reads until Stop; unknown ids and mismatched types are skipped, and absent fields keep their values.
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
				if (field.Type == TType.Map)
				{
					TMap map = iprot.ReadMapBegin();
					// A fresh dictionary is made each time, so entries read earlier are dropped. A
					// repeated key within the map keeps its last count: keys a=2 then a=5 leave
					// a=5.
					enemies = new Dictionary<string, int>();
					for (int i = 0; i < map.Count; i++)
					{
						string key = iprot.ReadString();
						enemies[key] = iprot.ReadI32();
					}
					iprot.ReadMapEnd();
				}
				else
				{
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
			case 2:
				if (field.Type == TType.Map)
				{
					TMap map = iprot.ReadMapBegin();
					spawns = new Dictionary<string, int>();
					for (int i = 0; i < map.Count; i++)
					{
						string key = iprot.ReadString();
						spawns[key] = iprot.ReadI32();
					}
					iprot.ReadMapEnd();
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
	/// Null strings, lists and maps are left out.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		oprot.WriteStructBegin(new TStruct("TowerKills"));
		TField field = new TField();
		// Entries are written in the dictionary's enumeration order, and Read does not depend on
		// that order.
		if (enemies != null)
		{
			field.Name = "enemies";
			field.Type = TType.Map;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.I32, enemies.Count));
			foreach (KeyValuePair<string, int> entry in enemies)
			{
				oprot.WriteString(entry.Key);
				oprot.WriteI32(entry.Value);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		// This map is sent independently of enemies, so either map can be present alone.
		if (spawns != null)
		{
			field.Name = "spawns";
			field.Type = TType.Map;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.I32, spawns.Count));
			foreach (KeyValuePair<string, int> entry in spawns)
			{
				oprot.WriteString(entry.Key);
				oprot.WriteI32(entry.Value);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
