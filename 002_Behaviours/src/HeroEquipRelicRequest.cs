using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Sets the relics a hero wears.
/// </summary>
[Serializable]
public class HeroEquipRelicRequest : TAbstractBase, TBase
{
	private string _heroInstanceId;
	private List<RelicEquipSlot> _relics;

	public Isset __isset;

	public HeroEquipRelicRequest()
	{
	}

	public string heroInstanceId
	{
		get
		{
			return this._heroInstanceId;
		}
		set
		{
			this.__isset.heroInstanceId = true;
			this._heroInstanceId = value;
		}
	}

	public List<RelicEquipSlot> relics
	{
		get
		{
			return this._relics;
		}
		set
		{
			this.__isset.relics = true;
			this._relics = value;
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
						this.heroInstanceId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						List<RelicEquipSlot> value;
						TList _list1 = iprot.ReadListBegin();
						value = new List<RelicEquipSlot>(_list1.Count);
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							RelicEquipSlot _elem3;
							_elem3 = new RelicEquipSlot();
							_elem3.Read(iprot);
							value.Add(_elem3);
						}
						iprot.ReadListEnd();
						this.relics = value;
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
		TStruct struc = new TStruct("HeroEquipRelicRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.heroInstanceId != null && this.__isset.heroInstanceId)
		{
			field.Name = "heroInstanceId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.heroInstanceId);
			oprot.WriteFieldEnd();
		}
		if (this.relics != null && this.__isset.relics)
		{
			field.Name = "relics";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.relics.Count));
			foreach (RelicEquipSlot _iter4 in this.relics)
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
		public bool heroInstanceId;
		public bool relics;
	}
}
