using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The player's instance of a task: the champions sent on it (by slot position), when it ends and when it
/// was claimed (server time, milliseconds; 0 for not yet), how many times it was completed and the boxes
/// already granted. TaskProgress works the task's state out from these.
/// </summary>
[Serializable]
public class Task : TAbstractBase, TBase
{
	private string _taskId;
	private TaskChampionSlot[] _champions;
	private TaskBoxReward[] _boxRewards;

	public long endTs;
	public long claimTs;
	public int timesCompleted;

	public Task.Isset __isset;

	public Task()
	{
	}

	public string taskId
	{
		get
		{
			return _taskId;
		}
		set
		{
			__isset.taskId = true;
			_taskId = value;
		}
	}

	public TaskChampionSlot[] champions
	{
		get
		{
			return _champions;
		}
		set
		{
			__isset.champions = true;
			_champions = value;
		}
	}

	public TaskBoxReward[] boxRewards
	{
		get
		{
			return _boxRewards;
		}
		set
		{
			__isset.boxRewards = true;
			_boxRewards = value;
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
						taskId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						TaskChampionSlot[] _v1 = new TaskChampionSlot[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							TaskChampionSlot _elem4 = new TaskChampionSlot();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						champions = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I64)
					{
						endTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I64)
					{
						claimTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						timesCompleted = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.List)
					{
						TList _list6 = iprot.ReadListBegin();
						TaskBoxReward[] _v5 = new TaskBoxReward[_list6.Count];
						for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
						{
							TaskBoxReward _elem8 = new TaskBoxReward();
							_elem8.Read(iprot);
							_v5[_i7] = _elem8;
						}
						iprot.ReadListEnd();
						boxRewards = _v5;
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
		TStruct struc = new TStruct("Task");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (taskId != null && __isset.taskId)
		{
			field.Name = "taskId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(taskId);
			oprot.WriteFieldEnd();
		}
		if (champions != null && __isset.champions)
		{
			field.Name = "champions";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, champions.Length));
			foreach (TaskChampionSlot _iter9 in champions)
			{
				_iter9.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		field.Name = "endTs";
		field.Type = TType.I64;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(endTs);
		oprot.WriteFieldEnd();
		field.Name = "claimTs";
		field.Type = TType.I64;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(claimTs);
		oprot.WriteFieldEnd();
		field.Name = "timesCompleted";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(timesCompleted);
		oprot.WriteFieldEnd();
		if (boxRewards != null && __isset.boxRewards)
		{
			field.Name = "boxRewards";
			field.Type = TType.List;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, boxRewards.Length));
			foreach (TaskBoxReward _iter10 in boxRewards)
			{
				_iter10.Write(oprot);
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
		public bool taskId;
		public bool champions;
		public bool boxRewards;
	}
}
