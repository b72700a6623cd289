/*
 * Holds one leaderboard row and serializes it with Thrift as field ids 1 to 4: user id, score,
 * rank position and a list of hero id strings. Each field is flagged in __isset by its property
 * setter. The score is also exposed as basePoints, and a nested comparer sorts rows. Read fills
 * the hero ids into an array sized by the list header. Write emits each field only when it is
 * flagged, and the string and array fields only when they are also non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A player's score in an arena leaderboard, with the heroes they played.
/// </summary>
[Serializable]
public class ArenaUserScore : TAbstractBase, TBase, BaseUserScore
{
	private string _userId;
	private int _score;
	private int _rankPosition;
	private string[] _heroesId;

	public Isset __isset;

	public ArenaUserScore()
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

	public string[] heroesId
	{
		get
		{
			return this._heroesId;
		}
		set
		{
			this.__isset.heroesId = true;
			this._heroesId = value;
		}
	}

	/// <summary>
	/// A read-only view of score. It sets no flag and is not serialized.
	/// </summary>
	public int basePoints
	{
		get
		{
			return score;
		}
	}

	/// <summary>
	/// Orders the best first: higher scores before lower ones, so positions count down from 1.
	/// </summary>
	public class SortByRankPositionDescending : IComparer<ArenaUserScore>
	{
		/// <summary>
		/// Reversing the operands gives descending order: with x.score 90 and y.score 70,
		/// 70.CompareTo(90) is -1, which puts x first. rankPosition is not consulted. Equal scores
		/// compare as 0, so their relative order depends on the sort used.
		/// </summary>
		public int Compare(ArenaUserScore x, ArenaUserScore y)
		{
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
				case 4:
					if (field.Type == TType.List)
					{
						string[] value;
						TList _list1 = iprot.ReadListBegin();
						// A zero-length list gives an empty array, not null, and heroesId is
						// flagged as set.
						value = new string[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							string _elem3;
							_elem3 = iprot.ReadString();
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						this.heroesId = value;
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
		TStruct struc = new TStruct("ArenaUserScore");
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
		// score and rankPosition are ints, so a 0 that was explicitly assigned is written, but one
		// never assigned is not.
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
		if (this.heroesId != null && this.__isset.heroesId)
		{
			field.Name = "heroesId";
			field.Type = TType.List;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			// The header carries the element type String and the array length, which a reader uses
			// to size its array.
			oprot.WriteListBegin(new TList(TType.String, this.heroesId.Length));
			foreach (string _iter4 in this.heroesId)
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
		public bool userId;
		public bool score;
		public bool rankPosition;
		public bool heroesId;
	}
}
