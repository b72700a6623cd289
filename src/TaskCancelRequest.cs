/*
 * Wraps a single task id for a Thrift call. Read sets it only when field 1 arrives as a string,
 * and Write emits it only when it was assigned and is non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Cancels a running task.
/// </summary>
[Serializable]
public class TaskCancelRequest : TAbstractBase, TBase
{
	private string _taskId;

	/// <summary>
	/// Only the taskId setter sets this flag, so on a default instance it stays false and Write
	/// emits an empty struct.
	/// </summary>
	public Isset __isset;

	public TaskCancelRequest()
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
			// Every id other than 1 is skipped, so extra fields on the wire do not stop parsing.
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
		TStruct struc = new TStruct("TaskCancelRequest");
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
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool taskId;
	}
}
