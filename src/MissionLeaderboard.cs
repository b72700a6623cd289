/*
 * Holds a mission id and its list of scores, moves both through a Thrift protocol, and can
 * recompute each score's rankPosition. Both members are flagged properties, so Write sends only
 * what was assigned and is non-null, and SortAscending works on whatever scores Read or the
 * constructor left.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A mission's leaderboard.
/// </summary>
[Serializable]
public class MissionLeaderboard : TAbstractBase, TBase
{
	private string _missionId;
	private UserScoreSmall[] _scores;

	public Isset __isset;

	public MissionLeaderboard()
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

	public UserScoreSmall[] scores
	{
		get
		{
			return this._scores;
		}
		set
		{
			this.__isset.scores = true;
			this._scores = value;
		}
	}

	/// <summary>
	/// Chains to the parameterless constructor and then goes through the setters, so both flags are
	/// raised even when an argument is null.
	/// </summary>
	public MissionLeaderboard(string missionId, UserScoreSmall[] scores) : this()
	{
		this.missionId = missionId;
		this.scores = scores;
	}

	/// <summary>
	/// Sorts the scores best first and numbers their positions from 1; equal scores share a
	/// position and the next one skips, so 90, 90, 70 get 1, 1, 3. No scores leaves it as it is.
	/// </summary>
	public void SortAscending()
	{
		if (scores == null)
		{
			return;
		}
		// The new list holds the same score objects as the old array, so the rankPosition changes
		// below are seen through any other reference to them.
		List<UserScoreSmall> sorted = new List<UserScoreSmall>(scores);
		// Ranks come only from comparing each score with its neighbour, so the tie handling relies
		// on this comparer placing equal scores next to each other.
		sorted.Sort(new UserScoreSmall.SortByRankPositionAscending());
		for (int i = 0; i < sorted.Count; i++)
		{
			// Ranks read from the stream are overwritten here, and a tie copies the previous
			// entry's rank, which may itself be a copy, so a run of 90, 90, 90 all get the first
			// one's position.
			if (i > 0 && sorted[i].score == sorted[i - 1].score)
			{
				sorted[i].rankPosition = sorted[i - 1].rankPosition;
			}
			else
			{
				sorted[i].rankPosition = i + 1;
			}
		}
		// Replaces the array through the setter, which keeps the flag raised, so Write sends the
		// new order.
		scores = sorted.ToArray();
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
						UserScoreSmall[] value;
						TList _list1 = iprot.ReadListBegin();
						value = new UserScoreSmall[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							UserScoreSmall _elem3;
							_elem3 = new UserScoreSmall();
							_elem3.Read(iprot);
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						this.scores = value;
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
		TStruct struc = new TStruct("MissionLeaderboard");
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
		if (this.scores != null && this.__isset.scores)
		{
			field.Name = "scores";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.scores.Length));
			foreach (UserScoreSmall _iter4 in this.scores)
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
		public bool missionId;
		public bool scores;
	}
}
