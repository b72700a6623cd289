/*
 * Sends a task id and a TaskClaimStatus over Thrift. The status enum travels as a 32-bit integer
 * and is cast back on Read. The id is a string and is written only when set and non-null. The
 * status is a value type, so its Isset flag alone decides whether it is written.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Closes a finished, failed or expired task, collecting its rewards when there are any.
/// </summary>
[Serializable]
public class TaskClaimRequest : TAbstractBase, TBase
{
	private string _taskId;
	private TaskClaimStatus _status;

	public Isset __isset;

	public TaskClaimRequest()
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

	public TaskClaimStatus status
	{
		get
		{
			return this._status;
		}
		set
		{
			this.__isset.status = true;
			this._status = value;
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
					if (field.Type == TType.I32)
					{
						// The cast does no range check, so an integer outside COMPLETED, FAILED
						// and EXPIRED still lands in status as an unnamed enum value.
						this.status = (TaskClaimStatus)iprot.ReadI32();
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
		TStruct struc = new TStruct("TaskClaimRequest");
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
		// An unset status reads as COMPLETED, the enum's zero value. The flag keeps that default
		// off the wire, so only an explicit assignment is sent.
		if (this.__isset.status)
		{
			field.Name = "status";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.status);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool taskId;
		public bool status;
	}
}
