using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Starts a mission with the chosen heroes and passive items.
/// </summary>
[Serializable]
public class MissionBeginRequest : TAbstractBase, TBase
{
	private string _missionId;
	private List<string> _heroIds;
	private int _difficulty;
	private List<string> _passiveItems;

	public Isset __isset;

	public MissionBeginRequest()
	{
	}

	public string missionId
	{
		get
		{
			return this._missionId;
		}
		set
		{
			this.__isset.missionId = true;
			this._missionId = value;
		}
	}

	public List<string> heroIds
	{
		get
		{
			return this._heroIds;
		}
		set
		{
			this.__isset.heroIds = true;
			this._heroIds = value;
		}
	}

	public int difficulty
	{
		get
		{
			return this._difficulty;
		}
		set
		{
			this.__isset.difficulty = true;
			this._difficulty = value;
		}
	}

	public List<string> passiveItems
	{
		get
		{
			return this._passiveItems;
		}
		set
		{
			this.__isset.passiveItems = true;
			this._passiveItems = value;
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
						this.missionId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						List<string> value;
						TList _list1 = iprot.ReadListBegin();
						value = new List<string>(_list1.Count);
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							string _elem3;
							_elem3 = iprot.ReadString();
							value.Add(_elem3);
						}
						iprot.ReadListEnd();
						this.heroIds = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						this.difficulty = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.List)
					{
						List<string> value;
						TList _list4 = iprot.ReadListBegin();
						value = new List<string>(_list4.Count);
						for (int _i5 = 0; _i5 < _list4.Count; _i5++)
						{
							string _elem6;
							_elem6 = iprot.ReadString();
							value.Add(_elem6);
						}
						iprot.ReadListEnd();
						this.passiveItems = value;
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
		TStruct struc = new TStruct("MissionBeginRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.missionId != null && this.__isset.missionId)
		{
			field.Name = "missionId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.missionId);
			oprot.WriteFieldEnd();
		}
		if (this.heroIds != null && this.__isset.heroIds)
		{
			field.Name = "heroIds";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.heroIds.Count));
			foreach (string _iter7 in this.heroIds)
			{
				oprot.WriteString(_iter7);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.__isset.difficulty)
		{
			field.Name = "difficulty";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.difficulty);
			oprot.WriteFieldEnd();
		}
		if (this.passiveItems != null && this.__isset.passiveItems)
		{
			field.Name = "passiveItems";
			field.Type = TType.List;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.passiveItems.Count));
			foreach (string _iter8 in this.passiveItems)
			{
				oprot.WriteString(_iter8);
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
		public bool missionId;
		public bool heroIds;
		public bool difficulty;
		public bool passiveItems;
	}
}
