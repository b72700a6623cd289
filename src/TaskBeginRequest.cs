/*
 * Serializes a task id and an ordered array of champion slots for a Thrift call. Each slot is a
 * nested TaskChampionSlot that reads and writes itself through its own Read and Write. Read
 * rebuilds the array from the list header's count and assigns it through the setter only after the
 * list is closed, so slots is replaced whole rather than appended to. Write emits either field
 * only when it was set and is non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Starts a task with the champions placed in its slots.
/// </summary>
[Serializable]
public class TaskBeginRequest : TAbstractBase, TBase
{
	private string _taskId;
	private TaskChampionSlot[] _slots;

	public Isset __isset;

	public TaskBeginRequest()
	{
	}

	public string taskId
	{
		get
		{
			return this._taskId;
		}
		set
		{
			this.__isset.taskId = true;
			this._taskId = value;
		}
	}

	public TaskChampionSlot[] slots
	{
		get
		{
			return this._slots;
		}
		set
		{
			this.__isset.slots = true;
			this._slots = value;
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
					if (field.Type == TType.String)
					{
						this.taskId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						TaskChampionSlot[] value;
						TList _list1 = iprot.ReadListBegin();
						// The array is sized from the count on the wire before any element is
						// read. A list with zero elements gives an empty array, which is still
						// assigned and flagged as set.
						value = new TaskChampionSlot[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							TaskChampionSlot _elem3;
							_elem3 = new TaskChampionSlot();
							_elem3.Read(iprot);
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// Because the assignment comes after ReadListEnd, a failure while reading
						// an element leaves the earlier slots value and its flag untouched.
						this.slots = value;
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
		TStruct struc = new TStruct("TaskBeginRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.taskId != null && this.__isset.taskId)
		{
			field.Name = "taskId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.taskId);
			oprot.WriteFieldEnd();
		}
		if (this.slots != null && this.__isset.slots)
		{
			field.Name = "slots";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			// The header's count comes from slots.Length, so the loop below must write exactly
			// that many structs for a reader to stay in step.
			oprot.WriteListBegin(new TList(TType.Struct, this.slots.Length));
			foreach (TaskChampionSlot _iter4 in this.slots)
			{
				_iter4.Write(oprot);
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
		public bool slots;
	}
}
