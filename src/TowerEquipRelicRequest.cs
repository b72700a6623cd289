/*
 * Builds the request that changes which relics a tower class wears on a force side, and moves it
 * through Thrift. Each of the three members is a property whose setter raises its own __isset
 * flag. Write sends only flagged members, so a field never assigned is left off the wire rather
 * than going out as 0. Read assigns through the same setters, so a decoded request writes back
 * exactly the fields it received.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Sets the relics a tower class wears on a force side.
/// </summary>
[Serializable]
public class TowerEquipRelicRequest : TAbstractBase, TBase
{
	private TowerClass _towerClass;
	private ForceSide _forceSide;
	private List<RelicEquipSlot> _relics;

	/// <summary>
	/// All three flags start false, so a new request written before any assignment holds only the
	/// Stop marker.
	/// </summary>
	public Isset __isset;

	public TowerEquipRelicRequest()
	{
	}

	public TowerClass towerClass
	{
		get
		{
			return this._towerClass;
		}
		set
		{
			this.__isset.towerClass = true;
			this._towerClass = value;
		}
	}

	public ForceSide forceSide
	{
		get
		{
			return this._forceSide;
		}
		set
		{
			this.__isset.forceSide = true;
			this._forceSide = value;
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
					if (field.Type == TType.I32)
					{
						this.towerClass = (TowerClass)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						this.forceSide = (ForceSide)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.List)
					{
						List<RelicEquipSlot> value;
						TList _list1 = iprot.ReadListBegin();
						// The list is pre-sized to the header count and filled in order, so
						// element order on the wire is kept.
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
		TStruct struc = new TStruct("TowerEquipRelicRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// The flag is checked alone here: towerClass 0 is sent only when assigned, since a value
		// type has no null to test.
		if (this.__isset.towerClass)
		{
			field.Name = "towerClass";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.towerClass);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.forceSide)
		{
			field.Name = "forceSide";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.forceSide);
			oprot.WriteFieldEnd();
		}
		// A null list is left out even when flagged, as after relics = null; an empty list is sent
		// with a count of 0.
		if (this.relics != null && this.__isset.relics)
		{
			field.Name = "relics";
			field.Type = TType.List;
			field.ID = 3;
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
		public bool towerClass;
		public bool forceSide;
		public bool relics;
	}
}
