using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A wave of an arena run as the server deals it: the wave's config id and its enemy groups in spawn order.
/// </summary>
[Serializable]
public class ArenaWave : TAbstractBase, TBase
{
	/// <summary>
	/// One enemy group of the wave and the seconds it holds back the groups after it.
	/// </summary>
	[Serializable]
	public class EnemyGroup : TAbstractBase, TBase
	{
		public string enemyGroupId;
		public float spawnDelay;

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
					if (field.Type == TType.String)
					{
						enemyGroupId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.Double)
					{
						spawnDelay = (float)iprot.ReadDouble();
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
			oprot.WriteStructBegin(new TStruct("EnemyGroup"));
			TField field = new TField();
			if (enemyGroupId != null)
			{
				field.Name = "enemyGroupId";
				field.Type = TType.String;
				field.ID = 1;
				oprot.WriteFieldBegin(field);
				oprot.WriteString(enemyGroupId);
				oprot.WriteFieldEnd();
			}
			field.Name = "spawnDelay";
			field.Type = TType.Double;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(spawnDelay);
			oprot.WriteFieldEnd();
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}
	}

	public string waveId;
	public EnemyGroup[] enemyGroupList;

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
				if (field.Type == TType.String)
				{
					waveId = iprot.ReadString();
				}
				else
				{
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
			case 2:
				if (field.Type == TType.List)
				{
					TList list = iprot.ReadListBegin();
					enemyGroupList = new EnemyGroup[list.Count];
					for (int i = 0; i < list.Count; i++)
					{
						enemyGroupList[i] = new EnemyGroup();
						enemyGroupList[i].Read(iprot);
					}
					iprot.ReadListEnd();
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
		oprot.WriteStructBegin(new TStruct("ArenaWave"));
		TField field = new TField();
		if (waveId != null)
		{
			field.Name = "waveId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(waveId);
			oprot.WriteFieldEnd();
		}
		if (enemyGroupList != null)
		{
			field.Name = "enemyGroupList";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, enemyGroupList.Length));
			foreach (EnemyGroup element in enemyGroupList)
			{
				element.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
