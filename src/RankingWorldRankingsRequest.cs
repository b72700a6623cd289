/*
 * Serializes a request for a world's leaderboards carrying two optional strings: worldId as field
 * 1 and facebookAccessToken as field 2. Each property setter raises its own __isset flag, and
 * Write emits a field only when its value is non-null and its flag is set. A member that was never
 * assigned therefore stays off the wire. Read walks the fields until the Stop marker and assigns
 * through the setters, so any field it reads also counts as set.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Asks for the leaderboards of a world's missions: friends and top players.
/// </summary>
[Serializable]
public class RankingWorldRankingsRequest : TAbstractBase, TBase
{
	private string _worldId;
	private string _facebookAccessToken;

	/// <summary>
	/// Only the setters raise these flags and nothing clears them, so assigning null keeps the flag
	/// true; the null check in Write still leaves that member out.
	/// </summary>
	public Isset __isset;

	public RankingWorldRankingsRequest()
	{
	}

	public string worldId
	{
		get
		{
			return this._worldId;
		}
		set
		{
			this.__isset.worldId = true;
			this._worldId = value;
		}
	}

	public string facebookAccessToken
	{
		get
		{
			return this._facebookAccessToken;
		}
		set
		{
			this.__isset.facebookAccessToken = true;
			this._facebookAccessToken = value;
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
			// Any id other than 1 or 2 is skipped as a whole, so extra fields from a newer sender
			// are read past without error.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						this.worldId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.facebookAccessToken = iprot.ReadString();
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
		TStruct struc = new TStruct("RankingWorldRankingsRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Both checks are needed: the flag alone would pass a null to WriteString, and the value
		// alone would ignore whether it was ever set.
		if (this.worldId != null && this.__isset.worldId)
		{
			field.Name = "worldId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.worldId);
			oprot.WriteFieldEnd();
		}
		if (this.facebookAccessToken != null && this.__isset.facebookAccessToken)
		{
			field.Name = "facebookAccessToken";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.facebookAccessToken);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool worldId;
		public bool facebookAccessToken;
	}
}
