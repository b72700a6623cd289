using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Server-side migration table: the relic an old relic is swapped for.
/// </summary>
[Serializable]
public class MigrationRelicSwapDM : TAbstractBase, TBase
{
	private string _oldRelicId;
	private string _newRelicId;


	public MigrationRelicSwapDM.Isset __isset;

	public MigrationRelicSwapDM()
	{
	}

	public string oldRelicId
	{
		get
		{
			return _oldRelicId;
		}
		set
		{
			__isset.oldRelicId = true;
			_oldRelicId = value;
		}
	}

	public string newRelicId
	{
		get
		{
			return _newRelicId;
		}
		set
		{
			__isset.newRelicId = true;
			_newRelicId = value;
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
						oldRelicId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						newRelicId = iprot.ReadString();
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
		TStruct struc = new TStruct("MigrationRelicSwapDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (oldRelicId != null && __isset.oldRelicId)
		{
			field.Name = "oldRelicId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(oldRelicId);
			oprot.WriteFieldEnd();
		}
		if (newRelicId != null && __isset.newRelicId)
		{
			field.Name = "newRelicId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(newRelicId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool oldRelicId;
		public bool newRelicId;
	}
}
