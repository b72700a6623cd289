/*
 * Holds a smaller leaderboard row (user id, score and rank position) and serializes it through
 * Thrift in the same way as the full row. Setters raise flags in __isset, and Write sends only
 * flagged members, with strings also only when not null. A nested comparer sorts rows by score,
 * highest first.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A player's score in a mission leaderboard.
/// </summary>
[Serializable]
public class UserScoreSmall : TAbstractBase, TBase
{
	private string _userId;
	private int _score;
	private int _rankPosition;

	/// <summary>
	/// Flags start false; a setter raises one even for a null userId.
	/// </summary>
	public Isset __isset;

	public UserScoreSmall()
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
			this.__isset.userId = true;
			this._userId = value;
		}
	}

	public int score
	{
		get
		{
			return this._score;
		}
		set
		{
			this.__isset.score = true;
			this._score = value;
		}
	}

	public int rankPosition
	{
		get
		{
			return this._rankPosition;
		}
		set
		{
			this.__isset.rankPosition = true;
			this._rankPosition = value;
		}
	}

	/// <summary>
	/// Sets userId and score through their setters, so both are flagged and written; rankPosition
	/// stays unset and Write leaves it out.
	/// </summary>
	public UserScoreSmall(string userId, int score) : this()
	{
		this.userId = userId;
		this.score = score;
	}

	/// <summary>
	/// Orders by rank position 1 first, which is the highest score first.
	/// </summary>
	public class SortByRankPositionAscending : IComparer<UserScoreSmall>
	{
		public int Compare(UserScoreSmall x, UserScoreSmall y)
		{
			// The arguments are swapped to sort in descending order: for x.score 50 and y.score
			// 80, 80.CompareTo(50) is positive, so x goes after y. rankPosition is not looked at,
			// and equal scores compare as 0. Both arguments must be non-null because score is read
			// from each.
			return y.score.CompareTo(x.score);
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
			// Ids 1 to 3 with a matching wire type fill members; anything else is skipped, leaving
			// the member as it was.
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
				case 2:
					if (field.Type == TType.I32)
					{
						this.score = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						this.rankPosition = iprot.ReadI32();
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
		TStruct struc = new TStruct("UserScoreSmall");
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
		if (this.__isset.score)
		{
			field.Name = "score";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.score);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.rankPosition)
		{
			field.Name = "rankPosition";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.rankPosition);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool userId;
		public bool score;
		public bool rankPosition;
	}
}
