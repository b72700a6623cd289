using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The hero boxes (gachas) on sale for a force side, each with the ids it can give.
/// </summary>
[Serializable]
public class BankGetHeroBoxesResponse : TAbstractBase, TBase
{
	private Dictionary<string, string[]> _payload;
	private UserProfile _user;

	public Isset __isset;

	public BankGetHeroBoxesResponse()
	{
	}

	public Dictionary<string, string[]> payload
	{
		get
		{
			return this._payload;
		}
		set
		{
			this.__isset.payload = true;
			this._payload = value;
		}
	}

	/// <summary>
	/// The player's profile after the call; SWServer.ParseNetworkResponse merges it into the UserProfileManager.
	/// </summary>
	public UserProfile user
	{
		get
		{
			return this._user;
		}
		set
		{
			this.__isset.user = true;
			this._user = value;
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
					if (field.Type == TType.Map)
					{
						Dictionary<string, string[]> value;
						TMap _map1 = iprot.ReadMapBegin();
						value = new Dictionary<string, string[]>(_map1.Count);
						for (int _i2 = 0; _i2 < _map1.Count; _i2++)
						{
							string _key3;
							_key3 = iprot.ReadString();
							string[] _val4;
							TList _list5 = iprot.ReadListBegin();
							_val4 = new string[_list5.Count];
							for (int _i6 = 0; _i6 < _list5.Count; _i6++)
							{
								string _elem7;
								_elem7 = iprot.ReadString();
								_val4[_i6] = _elem7;
							}
							iprot.ReadListEnd();
							value[_key3] = _val4;
						}
						iprot.ReadMapEnd();
						this.payload = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.Struct)
					{
						this.user = new UserProfile();
						this.user.Read(iprot);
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
		TStruct struc = new TStruct("BankGetHeroBoxesResponse");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.payload != null && this.__isset.payload)
		{
			field.Name = "payload";
			field.Type = TType.Map;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.List, this.payload.Count));
			foreach (KeyValuePair<string, string[]> _iter8 in this.payload)
			{
				oprot.WriteString(_iter8.Key);
				oprot.WriteListBegin(new TList(TType.String, _iter8.Value.Length));
				foreach (string _iter9 in _iter8.Value)
				{
					oprot.WriteString(_iter9);
				}
				oprot.WriteListEnd();
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (this.user != null && this.__isset.user)
		{
			field.Name = "user";
			field.Type = TType.Struct;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			this.user.Write(oprot);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool payload;
		public bool user;
	}
}
