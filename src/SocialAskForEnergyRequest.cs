/*
 * Carries the ids of the friends an energy request went to and the id of that request across the
 * Thrift wire. Each property setter raises its flag in __isset, Read assigns through those
 * setters, and Write emits a member only when its flag is up and its value isn't null, so a member
 * that never arrived or was never assigned stays off the wire.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Records an energy request sent to Facebook friends.
/// </summary>
[Serializable]
public class SocialAskForEnergyRequest : TAbstractBase, TBase
{
	private string[] _userIds;
	private string _requestId;

	public Isset __isset;

	public SocialAskForEnergyRequest()
	{
	}

	public string[] userIds
	{
		get
		{
			return this._userIds;
		}
		set
		{
			// Assigning marks the member as set even when the value is null; Write still omits a
			// null array.
			this.__isset.userIds = true;
			this._userIds = value;
		}
	}

	public string requestId
	{
		get
		{
			return this._requestId;
		}
		set
		{
			this.__isset.requestId = true;
			this._requestId = value;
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
						// The list header gives the element count: for 3 ids the array gets length
						// 3 and three ReadString calls fill it in order. An empty list yields an
						// empty array, not null.
						TList _list1 = iprot.ReadListBegin();
						value = new string[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							string _elem3;
							_elem3 = iprot.ReadString();
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// Assigned through the property only after the whole list was read, so the
						// flag goes up together with a complete array.
						this.userIds = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.requestId = iprot.ReadString();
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
		TStruct struc = new TStruct("SocialAskForEnergyRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.userIds != null && this.__isset.userIds)
		{
			field.Name = "userIds";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.userIds.Length));
			foreach (string _iter4 in this.userIds)
			{
				oprot.WriteString(_iter4);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.requestId != null && this.__isset.requestId)
		{
			field.Name = "requestId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.requestId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool userIds;
		public bool requestId;
	}
}
