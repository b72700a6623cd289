/*
 * Moves a single optional user id to and from a Thrift protocol. Read keeps only field 1 when it
 * is a string and skips everything else. Write emits it only when it is non-null and flagged, so
 * an empty instance writes just the Stop marker.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A playing friend whose picture is shown on a world.
/// </summary>
[Serializable]
public class FriendPicture : TAbstractBase, TBase
{
	private string _userId;

	public Isset __isset;

	public FriendPicture()
	{
	}

	public string userId
	{
		get
		{
			return this._userId;
		}
		set
		{
			// Setting null still raises the flag, but Write's null check keeps the field out.
			this.__isset.userId = true;
			this._userId = value;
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
						this.userId = iprot.ReadString();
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
		TStruct struc = new TStruct("FriendPicture");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.userId != null && this.__isset.userId)
		{
			field.Name = "userId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.userId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool userId;
	}
}
