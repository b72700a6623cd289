using System;
using Thrift.Protocol;

/// <summary>
/// One champion sent on a task: the champion instance's id and the slot it takes (0 for the first).
/// TaskProgress orders the task's champions by these positions.
/// </summary>
[Serializable]
public class TaskChampionSlot : TAbstractBase, TBase
{
	private string _championId;

	public int position;

	public TaskChampionSlot.Isset __isset;

	public TaskChampionSlot()
	{
	}

	public string championId
	{
		get
		{
			return _championId;
		}
		set
		{
			__isset.championId = true;
			_championId = value;
		}
	}

	/// <summary>
	/// An unknown id, or a known id with another wire type, is skipped and leaves the member as it
	/// was.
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
						championId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						position = iprot.ReadI32();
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
	/// The position is always written; the champion id only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("TaskChampionSlot");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (championId != null && __isset.championId)
		{
			field.Name = "championId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(championId);
			oprot.WriteFieldEnd();
		}
		field.Name = "position";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(position);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool championId;
	}
}
