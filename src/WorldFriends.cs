/*
 * Reads and writes a list of FriendPicture records through a Thrift protocol as field 1, named
 * "pictures". The property setter flags the field in __isset, and Write emits it only when it is
 * both flagged and non-null, so an unset or null list produces just the stop marker.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The playing friends shown on one world.
/// </summary>
[Serializable]
public class WorldFriends : TAbstractBase, TBase
{
	private FriendPicture[] _pictures;

	/// <summary>
	/// Records which fields have been assigned; the default struct has every flag false, so a fresh
	/// instance writes no fields.
	/// </summary>
	public Isset __isset;

	public WorldFriends()
	{
	}

	public FriendPicture[] pictures
	{
		get
		{
			return this._pictures;
		}
		set
		{
			this.__isset.pictures = true;
			this._pictures = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Reads fields until the stop marker; a field with an unknown ID or an unexpected wire
		// type is skipped, so the other fields still read.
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
						FriendPicture[] value;
						TList _list1 = iprot.ReadListBegin();
						// Sized from the count in the list header; each element then reads itself
						// from the same protocol, in order.
						value = new FriendPicture[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							FriendPicture _elem3;
							_elem3 = new FriendPicture();
							_elem3.Read(iprot);
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						this.pictures = value;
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
		TStruct struc = new TStruct("WorldFriends");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.pictures != null && this.__isset.pictures)
		{
			field.Name = "pictures";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.pictures.Length));
			foreach (FriendPicture _iter4 in this.pictures)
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
		public bool pictures;
	}
}
