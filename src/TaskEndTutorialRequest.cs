/*
 * Carries a list of champion instance id strings over Thrift. Unlike the struct lists in the other
 * requests, each element is a plain string read with ReadString and written with WriteString. Read
 * sizes the array from the list header and assigns it through the setter only after the list end,
 * and Write emits the field only when the array was set and is non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Ends the task tutorial, naming the champion instances it used.
/// </summary>
[Serializable]
public class TaskEndTutorialRequest : TAbstractBase, TBase
{
	private string[] _championInstanceIds;

	public Isset __isset;

	public TaskEndTutorialRequest()
	{
	}

	public string[] championInstanceIds
	{
		get
		{
			return this._championInstanceIds;
		}
		set
		{
			this.__isset.championInstanceIds = true;
			this._championInstanceIds = value;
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
					if (field.Type == TType.List)
					{
						string[] value;
						TList _list1 = iprot.ReadListBegin();
						value = new string[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							string _elem3;
							_elem3 = iprot.ReadString();
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// Assigning the whole array replaces any ids held before Read rather than
						// adding to them.
						this.championInstanceIds = value;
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
		TStruct struc = new TStruct("TaskEndTutorialRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.championInstanceIds != null && this.__isset.championInstanceIds)
		{
			field.Name = "championInstanceIds";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// The header declares String elements with the array's length, so the loop must write
			// exactly that many strings. An empty array still writes a header with a count of
			// zero.
			oprot.WriteListBegin(new TList(TType.String, this.championInstanceIds.Length));
			foreach (string _iter4 in this.championInstanceIds)
			{
				oprot.WriteString(_iter4);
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
		public bool championInstanceIds;
	}
}
