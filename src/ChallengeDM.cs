using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using Thrift.Protocol;

/// <summary>
/// A challenge of the challenge events: a mission played under extra rules for points, at a cost
/// of tickets (more when boosted).
/// </summary>
[Serializable]
public class ChallengeDM : TAbstractBase, TBase
{
	private string _id;
	private string _missionId;
	private int _points;
	private int _ticketCost;
	private int _boostCost;
	private ChallengeTypeReferenceDM[] _challengeTypeReferencesDM;

	public Isset __isset;

	public ChallengeDM()
	{
	}

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			__isset.id = true;
			_id = value;
		}
	}

	public string missionId
	{
		get
		{
			return _missionId;
		}
		set
		{
			__isset.missionId = true;
			_missionId = value;
		}
	}

	public int points
	{
		get
		{
			return _points;
		}
		set
		{
			__isset.points = true;
			_points = value;
		}
	}

	public int ticketCost
	{
		get
		{
			return _ticketCost;
		}
		set
		{
			__isset.ticketCost = true;
			_ticketCost = value;
		}
	}

	public int boostCost
	{
		get
		{
			return _boostCost;
		}
		set
		{
			__isset.boostCost = true;
			_boostCost = value;
		}
	}

	public ChallengeTypeReferenceDM[] challengeTypeReferencesDM
	{
		get
		{
			return _challengeTypeReferencesDM;
		}
		set
		{
			__isset.challengeTypeReferencesDM = true;
			_challengeTypeReferencesDM = value;
		}
	}

	/// <summary>
	/// Localized through the id, like the other data classes: id "X" looks up "X_name".
	/// </summary>
	public string name
	{
		get
		{
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	/// <summary>
	/// The rules of challengeTypeReferencesDM, resolved by ClientDataModel.PostProcess.
	/// </summary>
	public List<ChallengeTypeDM> challengeTypesDM;

	/// <summary>
	/// The first rule of type T this challenge applies, or null when it has none.
	/// </summary>
	public T GetChallengeTypeDM<T>() where T : ChallengeTypeDM
	{
		if (challengeTypesDM == null)
		{
			return null;
		}
		foreach (ChallengeTypeDM challengeType in challengeTypesDM)
		{
			T typed = challengeType as T;
			if (typed != null)
			{
				return typed;
			}
		}
		return null;
	}

	/// <summary>
	/// The points a challenge gives: basePoints times the multiplier of the difficulty
	/// (eventPointsDifficultyMultipliersDM, 1 when it has none), and times the player's frenzy
	/// multiplier when frenzy is true. For example 100 points on a 1.5 difficulty in a 2x frenzy
	/// give 300.
	/// </summary>
	public static float GetPoints(ChallengeDM challenge, int basePoints, ChallengeDifficulty difficulty, bool frenzy)
	{
		if (challenge == null)
		{
			return 0f;
		}

		float points = basePoints;
		Dictionary<int, EventPointsDifficultyMultiplierDM> multipliers = ClientDataModel.current.eventPointsDifficultyMultipliersDM;
		EventPointsDifficultyMultiplierDM multiplierDM;
		if (multipliers != null && multipliers.TryGetValue((int)difficulty, out multiplierDM))
		{
			points *= multiplierDM.multiplier;
		}

		if (frenzy)
		{
			UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
			if (profile != null && profile.challengeEventUserData != null)
			{
				points *= profile.challengeEventUserData.frenzyMultiplier;
			}
		}
		return points;
	}

	/// <summary>
	/// The event point multiplier the player earns by owning the event's elite hero (the hero
	/// offered by the event): the multiplier of that hero's rarity level in eliteEPMultiplierDM.
	/// 1 (no bonus) when the player does not own it or its rarity has no entry.
	/// </summary>
	public static float GetEliteEPMultiplier()
	{
		Dictionary<int, EliteEPMultiplierDM> multipliers = ClientDataModel.current.eliteEPMultiplierDM;
		UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
		if (multipliers == null || profile == null || profile.champions == null || SWTDEventManager.instance == null)
		{
			return 1f;
		}

		string heroId = SWTDEventManager.instance.heroOfferId;
		if (string.IsNullOrEmpty(heroId))
		{
			return 1f;
		}

		ChampionInstance elite = profile.champions.Values.FirstOrDefault(c => c.championId == heroId);
		EliteEPMultiplierDM multiplierDM;
		if (elite == null || !multipliers.TryGetValue(elite.rarityLevel, out multiplierDM))
		{
			return 1f;
		}
		return multiplierDM.multiplier;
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
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						missionId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						points = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						ticketCost = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						boostCost = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						ChallengeTypeReferenceDM[] _coll4 = new ChallengeTypeReferenceDM[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							ChallengeTypeReferenceDM _elem3 = new ChallengeTypeReferenceDM();
							_elem3.Read(iprot);
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						challengeTypeReferencesDM = _coll4;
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
		TStruct struc = new TStruct("ChallengeDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (missionId != null && __isset.missionId)
		{
			field.Name = "missionId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(missionId);
			oprot.WriteFieldEnd();
		}
		if (__isset.points)
		{
			field.Name = "points";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(points);
			oprot.WriteFieldEnd();
		}
		if (__isset.ticketCost)
		{
			field.Name = "ticketCost";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(ticketCost);
			oprot.WriteFieldEnd();
		}
		if (__isset.boostCost)
		{
			field.Name = "boostCost";
			field.Type = TType.I32;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(boostCost);
			oprot.WriteFieldEnd();
		}
		if (challengeTypeReferencesDM != null && __isset.challengeTypeReferencesDM)
		{
			field.Name = "challengeTypeReferencesDM";
			field.Type = TType.List;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, challengeTypeReferencesDM.Length));
			foreach (ChallengeTypeReferenceDM _iter5 in challengeTypeReferencesDM)
			{
				_iter5.Write(oprot);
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
		public bool id;
		public bool missionId;
		public bool points;
		public bool ticketCost;
		public bool boostCost;
		public bool challengeTypeReferencesDM;
	}
}
