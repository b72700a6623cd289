using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Starts a challenge battle of an event, spending its tickets.
/// </summary>
[Serializable]
public class EventChallengeBeginRequest : TAbstractBase, TBase
{
	private string _eventId;
	private string _challengeId;
	private string[] _heroIds;
	private string[] _passiveItems;
	private bool _boost;
	private Dictionary<string, int> _tickets;
	private ChallengeDifficulty _difficulty;

	public Isset __isset;

	public EventChallengeBeginRequest()
	{
	}

	public string eventId
	{
		get
		{
			return this._eventId;
		}
		set
		{
			this.__isset.eventId = true;
			this._eventId = value;
		}
	}

	public string challengeId
	{
		get
		{
			return this._challengeId;
		}
		set
		{
			this.__isset.challengeId = true;
			this._challengeId = value;
		}
	}

	public string[] heroIds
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

	public string[] passiveItems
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

	public bool boost
	{
		get
		{
			return this._boost;
		}
		set
		{
			this.__isset.boost = true;
			this._boost = value;
		}
	}

	public Dictionary<string, int> tickets
	{
		get
		{
			return this._tickets;
		}
		set
		{
			this.__isset.tickets = true;
			this._tickets = value;
		}
	}

	public ChallengeDifficulty difficulty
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
						this.eventId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.challengeId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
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
						this.heroIds = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.List)
					{
						string[] value;
						TList _list4 = iprot.ReadListBegin();
						value = new string[_list4.Count];
						for (int _i5 = 0; _i5 < _list4.Count; _i5++)
						{
							string _elem6;
							_elem6 = iprot.ReadString();
							value[_i5] = _elem6;
						}
						iprot.ReadListEnd();
						this.passiveItems = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Bool)
					{
						this.boost = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Map)
					{
						Dictionary<string, int> value;
						TMap _map7 = iprot.ReadMapBegin();
						value = new Dictionary<string, int>(_map7.Count);
						for (int _i8 = 0; _i8 < _map7.Count; _i8++)
						{
							string _key9;
							_key9 = iprot.ReadString();
							int _val10;
							_val10 = iprot.ReadI32();
							value[_key9] = _val10;
						}
						iprot.ReadMapEnd();
						this.tickets = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						this.difficulty = (ChallengeDifficulty)iprot.ReadI32();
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
		TStruct struc = new TStruct("EventChallengeBeginRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.eventId != null && this.__isset.eventId)
		{
			field.Name = "eventId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.eventId);
			oprot.WriteFieldEnd();
		}
		if (this.challengeId != null && this.__isset.challengeId)
		{
			field.Name = "challengeId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.challengeId);
			oprot.WriteFieldEnd();
		}
		if (this.heroIds != null && this.__isset.heroIds)
		{
			field.Name = "heroIds";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.heroIds.Length));
			foreach (string _iter11 in this.heroIds)
			{
				oprot.WriteString(_iter11);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.passiveItems != null && this.__isset.passiveItems)
		{
			field.Name = "passiveItems";
			field.Type = TType.List;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.passiveItems.Length));
			foreach (string _iter12 in this.passiveItems)
			{
				oprot.WriteString(_iter12);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.__isset.boost)
		{
			field.Name = "boost";
			field.Type = TType.Bool;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(this.boost);
			oprot.WriteFieldEnd();
		}
		if (this.tickets != null && this.__isset.tickets)
		{
			field.Name = "tickets";
			field.Type = TType.Map;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.I32, this.tickets.Count));
			foreach (KeyValuePair<string, int> _iter13 in this.tickets)
			{
				oprot.WriteString(_iter13.Key);
				oprot.WriteI32(_iter13.Value);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.__isset.difficulty)
		{
			field.Name = "difficulty";
			field.Type = TType.I32;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.difficulty);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool eventId;
		public bool challengeId;
		public bool heroIds;
		public bool passiveItems;
		public bool boost;
		public bool tickets;
		public bool difficulty;
	}
}
