/*
 * Carries a task id and an accelerator id over Thrift, and the Isset flags are the state that Read
 * and Write share. Read fills each id only when it arrives under its field number as a string.
 * Write emits only the ids that were assigned through their setters and are non-null. A field with
 * another id or wire type is skipped, so after Read either id may still be null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Uses an accelerator on a running task.
/// </summary>
[Serializable]
public class TaskAccelerateRequest : TAbstractBase, TBase
{
	private string _taskId;
	private string _acceleratorId;

	/// <summary>
	/// A setter turns its flag on even when it is given null, so Write also checks for null, and
	/// assigning null keeps that field off the wire.
	/// </summary>
	public Isset __isset;

	public TaskAccelerateRequest()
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

	public string acceleratorId
	{
		get
		{
			return this._acceleratorId;
		}
		set
		{
			this.__isset.acceleratorId = true;
			this._acceleratorId = value;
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
			// The switch tests the id and then the wire type, and Skip consumes the whole payload
			// of any field that is ignored, so the next ReadFieldBegin starts at a field boundary.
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
					if (field.Type == TType.String)
					{
						this.acceleratorId = iprot.ReadString();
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
		TStruct struc = new TStruct("TaskAccelerateRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// The flag and the null check both gate each field, so a new instance with nothing
		// assigned writes only the Stop marker.
		if (this.taskId != null && this.__isset.taskId)
		{
			field.Name = "taskId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.taskId);
			oprot.WriteFieldEnd();
		}
		if (this.acceleratorId != null && this.__isset.acceleratorId)
		{
			field.Name = "acceleratorId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.acceleratorId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool taskId;
		public bool acceleratorId;
	}
}
