/*
 * Carries a list of message id strings as field 1 over a Thrift protocol. Read fills it through
 * the ids setter, so __isset.ids marks it as received. Write sends the list only when that flag is
 * set and the array is non-null, then closes the struct with a Stop marker.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Accepts inbox messages, collecting their rewards.
/// </summary>
[Serializable]
public class InboxAcceptRequest : TAbstractBase, TBase
{
	private string[] _ids;

	/// <summary>
	/// Each setter raises its flag and nothing here lowers it, so setting ids to null leaves it
	/// flagged while Write still omits it.
	/// </summary>
	public Isset __isset;

	public InboxAcceptRequest()
	{
	}

	public string[] ids
	{
		get
		{
			return this._ids;
		}
		set
		{
			this.__isset.ids = true;
			this._ids = value;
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
					// A field 1 of any other wire type is skipped, leaving ids and its flag
					// untouched.
					if (field.Type == TType.List)
					{
						string[] value;
						TList _list1 = iprot.ReadListBegin();
						// The array is sized from the list header's count: a header of 3 gives
						// three slots, filled in wire order. An empty list yields an empty but
						// flagged array.
						value = new string[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							string _elem3;
							_elem3 = iprot.ReadString();
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						this.ids = value;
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
		TStruct struc = new TStruct("InboxAcceptRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.ids != null && this.__isset.ids)
		{
			field.Name = "ids";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, this.ids.Length));
			foreach (string _iter4 in this.ids)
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
		public bool ids;
	}
}
