using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A relic equipped in one of a tower's relic slots.
/// </summary>
[Serializable]
public class RelicEquipSlot : TAbstractBase, TBase
{
	public string relicId;
	public int position;
	
	[NonSerialized]
	private RelicDM _relicDM;

	/// <summary>
	/// The relic's data; looked up by relicId when it wasn't given.
	/// </summary>
	public RelicDM relicDM
	{
		get
		{
			if (_relicDM == null && relicId != null && ClientDataModel.current != null && ClientDataModel.current.relicsDM != null)
			{
				ClientDataModel.current.relicsDM.TryGetValue(relicId, out _relicDM);
			}
			return _relicDM;
		}
		set
		{
			_relicDM = value;
		}
	}

	/// <summary>
	/// Two slots are equal when they hold the same relic in the same position.
	/// </summary>
	public override bool Equals(object obj)
	{
		RelicEquipSlot other = obj as RelicEquipSlot;
		return other != null && other.position == position && other.relicId == relicId;
	}

	public override int GetHashCode()
	{
		return (relicId == null ? 0 : relicId.GetHashCode()) ^ position;
	}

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
					relicId = iprot.ReadString();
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
	/// Null strings, lists and maps are left out.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		oprot.WriteStructBegin(new TStruct("RelicEquipSlot"));
		TField field = new TField();
		if (relicId != null)
		{
			field.Name = "relicId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(relicId);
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
}
