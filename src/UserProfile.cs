/*
 * Holds a player's saved state as a Thrift struct and links it to the client's game definitions.
 * Read fills the fields by numeric field ID, and Write sends back only the fields that are both
 * non-null and marked in __isset. After Read, a caller runs PostRead, which attaches
 * ClientDataModel definitions to relics, towers, champions, decks, missions, achievements, tasks
 * and step-up offers. It then builds the relic-stat managers and deck caches that the tower, deck
 * and stat queries rely on. Currency accessors sit over the currencies dictionary, and static
 * helpers work out champion stats from rarity tables and perks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;

/// <summary>
/// <c>UserProfile</c> represents the persistent state of user in the game,
/// respecting the representation in the storage layer.
/// </summary>
[Serializable]
public class UserProfile : TAbstractBase, TBase
{
    /// <summary>
    /// When false, PostRead skips CacheHeroStats, so champion base vars and the normal and arena
    /// deck caches are not refreshed during post-processing. PostProcessOnlyChampions ignores this
    /// flag and always caches.
    /// </summary>
    public bool enableStatsCache = true;
	public UserProfile() {
	}

	/// <summary>
	/// Has one flag per serialized field. Each property setter sets its flag, and Write only emits
	/// a field whose flag is true and whose value is non-null. Read assigns through the setters, so
	/// every field found in the stream is marked. Fields missing from the stream keep their earlier
	/// flag.
	/// </summary>
	[Serializable]
	public struct Isset {
		public bool basicUserData;
		public bool currencies;
		public bool decks;
		public bool missions;
		public bool relics;
		public bool towers;
		public bool enemiesCollection;
		public bool achievements;
		public bool purchases;
		public bool tutorialsViewed;
		public bool challengeEventUserData;
		public bool arenaEventUserData;
		public bool champions;
		public bool tasks;
        public bool stepUpPurchases;
	}

	private BasicUserData _basicUserData;
	private Dictionary<string, int> _currencies;
	private HeroDecks _decks;
	private Dictionary<string, MissionProgress> _missions;
	private Dictionary<string, RelicInstance> _relics;
	private Dictionary<ForceSide, ForceSideTowers> _towers;
	private string[] _enemiesCollection;
	private Dictionary<string, Achievement> _achievements;
	private Dictionary<string, Purchase> _purchases;
	private string[] _tutorialsViewed;
	private ChallengeEventBasicData _challengeEventUserData;
	private ArenaEventBasicData _arenaEventUserData;
	private Dictionary<string, ChampionInstance> _champions;
	private Dictionary<string, Task> _tasks;
	private Dictionary<string, StepUpPurchase> _stepUpPurchases;

	/// <summary>
	/// Public so callers can clear or set a flag directly. Clearing one keeps its field out of
	/// Write without dropping the value held in memory.
	/// </summary>
	public Isset __isset;

	/// <summary>
	/// Filled by PostProcessRelics with one RelicStatsManager for every TowerClass value, built
	/// from the light-side tower's equipped relic slots. Stays null until PostRead has run, so
	/// GetRelicsIncreaseValueForTower and GetTowerRelicByClass must come after it.
	/// </summary>
	public Dictionary<TowerClass, RelicStatsManager> lightSideRelicsByClass;
	public Dictionary<TowerClass, RelicStatsManager> darkSideRelicsByClass;

	public BasicUserData basicUserData
	{
		get
		{
			return _basicUserData;
		}
		set
		{
			__isset.basicUserData = true;
			_basicUserData = value;
		}
	}

	public Dictionary<string, int> currencies
	{
		get
		{
			return _currencies;
		}
		set
		{
			__isset.currencies = true;
			_currencies = value;
		}
	}

	public HeroDecks decks
	{
		get
		{
			return _decks;
		}
		set
		{
			__isset.decks = true;
			_decks = value;
		}
	}

	public Dictionary<string, MissionProgress> missions
	{
		get
		{
			return _missions;
		}
		set
		{
			__isset.missions = true;
			_missions = value;
		}
	}

	public Dictionary<string, RelicInstance> relics
	{
		get
		{
			return _relics;
		}
		set
		{
			__isset.relics = true;
			_relics = value;
		}
	}

	public Dictionary<ForceSide, ForceSideTowers> towers
	{
		get
		{
			return _towers;
		}
		set
		{
			__isset.towers = true;
			_towers = value;
		}
	}

	public string[] enemiesCollection
	{
		get
		{
			return _enemiesCollection;
		}
		set
		{
			__isset.enemiesCollection = true;
			_enemiesCollection = value;
		}
	}

	public Dictionary<string, Achievement> achievements
	{
		get
		{
			return _achievements;
		}
		set
		{
			__isset.achievements = true;
			_achievements = value;
		}
	}

	public Dictionary<string, Purchase> purchases
	{
		get
		{
			return _purchases;
		}
		set
		{
			__isset.purchases = true;
			_purchases = value;
		}
	}

	public string[] tutorialsViewed
	{
		get
		{
			return _tutorialsViewed;
		}
		set
		{
			__isset.tutorialsViewed = true;
			_tutorialsViewed = value;
		}
	}

	public ChallengeEventBasicData challengeEventUserData
	{
		get
		{
			return _challengeEventUserData;
		}
		set
		{
			__isset.challengeEventUserData = true;
			_challengeEventUserData = value;
		}
	}

	public ArenaEventBasicData arenaEventUserData
	{
		get
		{
			return _arenaEventUserData;
		}
		set
		{
			__isset.arenaEventUserData = true;
			_arenaEventUserData = value;
		}
	}

	public Dictionary<string, ChampionInstance> champions
	{
		get
		{
			return _champions;
		}
		set
		{
			__isset.champions = true;
			_champions = value;
		}
	}

	public Dictionary<string, Task> tasks
	{
		get
		{
			return _tasks;
		}
		set
		{
			__isset.tasks = true;
			_tasks = value;
		}
	}

	public Dictionary<string, StepUpPurchase> stepUpPurchases
	{
		get
		{
			return _stepUpPurchases;
		}
		set
		{
			__isset.stepUpPurchases = true;
			_stepUpPurchases = value;
		}
	}

	/// <summary>
	/// Loops over fields until the protocol reports TType.Stop. Each known field ID is read only
	/// when its wire type matches what is expected, and anything else, including unknown IDs, is
	/// skipped with TProtocolUtil.Skip so the stream stays aligned. IDs 2–4, 6, 7, 10, 13 and 14
	/// have no case and fall to the default skip.
	/// </summary>
	public void Read (TProtocol iprot)
	{
		TField field;
		iprot.ReadStructBegin();
		while (true)
		{
			field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop) { 
				break;
			}

			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.Struct) {
						// A fresh object replaces any earlier value before its own Read fills it,
						// so reading into a reused profile does not merge with old nested data.
						basicUserData = new BasicUserData();
						basicUserData.Read(iprot);
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Map) {
						TMap _map = iprot.ReadMapBegin();
						// Creates a new dictionary for each map field. When a key repeats inside
						// one map, the later value overwrites the earlier one, so the result can
						// hold fewer entries than the map header's count.
						currencies = new Dictionary<string, int>();
						for( int _i = 0; _i < _map.Count; ++_i)
						{
							string _key = iprot.ReadString();
							int _val = iprot.ReadI32();
							currencies[_key] = _val;
						}
						iprot.ReadMapEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.Struct) {
						decks = new HeroDecks();
						decks.Read(iprot);
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.Map) {
						TMap _map = iprot.ReadMapBegin();
						missions = new Dictionary<string, MissionProgress>();
						for( int _i = 0; _i < _map.Count; ++_i)
						{
							string _key = iprot.ReadString();
							MissionProgress _val = new MissionProgress();
							_val.Read(iprot);
							missions[_key] = _val;
						}
						iprot.ReadMapEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.Map) {
						TMap _map = iprot.ReadMapBegin();
						relics = new Dictionary<string, RelicInstance>();
						for( int _i = 0; _i < _map.Count; ++_i)
						{
							string _key = iprot.ReadString();
							RelicInstance _val = new RelicInstance();
							_val.Read(iprot);
							relics[_key] = _val;
						}
						iprot.ReadMapEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.Map) {
						TMap _map = iprot.ReadMapBegin();
						towers = new Dictionary<ForceSide, ForceSideTowers>();
						for( int _i = 0; _i < _map.Count; ++_i)
						{
							// Map keys arrive as I32 and are cast straight to ForceSide. Write
							// sends them back the same way with (int), so the numbers round-trip
							// unchanged.
							ForceSide _key = (ForceSide)iprot.ReadI32();
							ForceSideTowers _val = new ForceSideTowers();
							_val.Read(iprot);
							towers[_key] = _val;
						}
						iprot.ReadMapEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 15:
					if (field.Type == TType.List) {
						TList _list = iprot.ReadListBegin();
						// The array is sized from the list header, so every slot is filled by the
						// loop that follows.
						enemiesCollection = new string[_list.Count];
						for( int _i = 0; _i < _list.Count; ++_i)
						{
							string _elem = iprot.ReadString();
							enemiesCollection[_i] = _elem;
						}
						iprot.ReadListEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 16:
					if (field.Type == TType.Map) {
						TMap _map = iprot.ReadMapBegin();
						achievements = new Dictionary<string, Achievement>();
						for( int _i = 0; _i < _map.Count; ++_i)
						{
							string _key = iprot.ReadString();
							Achievement _val = new Achievement();
							_val.Read(iprot);
							achievements[_key] = _val;
						}
						iprot.ReadMapEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 17:
					if (field.Type == TType.Map) {
						TMap _map = iprot.ReadMapBegin();
						purchases = new Dictionary<string, Purchase>();
						for( int _i = 0; _i < _map.Count; ++_i)
						{
							string _key = iprot.ReadString();
							Purchase _val = new Purchase();
							_val.Read(iprot);
							purchases[_key] = _val;
						}
						iprot.ReadMapEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 18:
					if (field.Type == TType.List) {
						TList _list = iprot.ReadListBegin();
						tutorialsViewed = new string[_list.Count];
						for( int _i = 0; _i < _list.Count; ++_i)
						{
							string _elem = iprot.ReadString();
							tutorialsViewed[_i] = _elem;
						}
						iprot.ReadListEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 19:
					if (field.Type == TType.Struct) {
						challengeEventUserData = new ChallengeEventBasicData();
						challengeEventUserData.Read(iprot);
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 20:
					if (field.Type == TType.Struct) {
						arenaEventUserData = new ArenaEventBasicData();
						arenaEventUserData.Read(iprot);
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 21:
					if (field.Type == TType.Map) {
						TMap _map = iprot.ReadMapBegin();
						champions = new Dictionary<string, ChampionInstance>();
						for( int _i = 0; _i < _map.Count; ++_i)
						{
							string _key = iprot.ReadString();
							ChampionInstance _val = new ChampionInstance();
							_val.Read(iprot);
							champions[_key] = _val;
						}
						iprot.ReadMapEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 22:
					if (field.Type == TType.Map) {
						TMap _map = iprot.ReadMapBegin();
						tasks = new Dictionary<string, Task>();
						for( int _i = 0; _i < _map.Count; ++_i)
						{
							string _key = iprot.ReadString();
							Task _val = new Task();
							_val.Read(iprot);
							tasks[_key] = _val;
						}
						iprot.ReadMapEnd();
					} else { 
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
                case 23:
                    if (field.Type == TType.Map)
                    {
                        TMap _map = iprot.ReadMapBegin();
                        stepUpPurchases = new Dictionary<string, StepUpPurchase>();
                        for (int _i = 0; _i < _map.Count; ++_i)
                        {
                            string _key = iprot.ReadString();
                            StepUpPurchase _val = new StepUpPurchase();
                            _val.Read(iprot);
                            stepUpPurchases[_key] = _val;
                        }
                        iprot.ReadMapEnd();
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
			// Called for every field, including skipped ones, so the protocol's field framing
			// stays matched with the ReadFieldBegin at the top of the loop.
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	/// <summary>
	/// Writes fields in ascending ID order, each guarded by both a null check and its __isset flag.
	/// It ends with a field stop, which is what lets Read's loop end at TType.Stop.
	/// </summary>
	public void Write(TProtocol oprot) {
		TStruct struc = new TStruct("UserProfile");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (basicUserData != null && __isset.basicUserData) {
			field.Name = "basicUserData";
			field.Type = TType.Struct;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			basicUserData.Write(oprot);
			oprot.WriteFieldEnd();
		}
		if (currencies != null && __isset.currencies) {
			field.Name = "currencies";
			field.Type = TType.Map;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			// The map header's count comes from currencies.Count, and the loop then writes exactly
			// that many key/value pairs. The header and the entries have to agree for a reader to
			// parse the map.
			oprot.WriteMapBegin(new TMap(TType.String, TType.I32, currencies.Count));
			foreach (string _iter3 in currencies.Keys)
			{
				oprot.WriteString(_iter3);
				oprot.WriteI32(currencies[_iter3]);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (decks != null && __isset.decks) {
			field.Name = "decks";
			field.Type = TType.Struct;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			decks.Write(oprot);
			oprot.WriteFieldEnd();
		}
		if (missions != null && __isset.missions) {
			field.Name = "missions";
			field.Type = TType.Map;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, missions.Count));
			foreach (string _iter5 in missions.Keys)
			{
				oprot.WriteString(_iter5);
				missions[_iter5].Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (relics != null && __isset.relics) {
			field.Name = "relics";
			field.Type = TType.Map;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, relics.Count));
			foreach (string _iter7 in relics.Keys)
			{
				oprot.WriteString(_iter7);
				relics[_iter7].Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (towers != null && __isset.towers) {
			field.Name = "towers";
			field.Type = TType.Map;
			field.ID = 12;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.I32, TType.Struct, towers.Count));
			foreach (ForceSide _iter9 in towers.Keys)
			{
				// ForceSide keys go out as I32, matching the cast in Read's field 12 case.
				oprot.WriteI32((int)_iter9);
				towers[_iter9].Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (enemiesCollection != null && __isset.enemiesCollection) {
			field.Name = "enemiesCollection";
			field.Type = TType.List;
			field.ID = 15;
			oprot.WriteFieldBegin(field);
			// The list header uses the array length. Each element is written with WriteString,
			// including any null entry.
			oprot.WriteListBegin(new TList(TType.String, enemiesCollection.Length));
			foreach (string _iter11 in enemiesCollection)
			{
				oprot.WriteString(_iter11);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (achievements != null && __isset.achievements) {
			field.Name = "achievements";
			field.Type = TType.Map;
			field.ID = 16;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, achievements.Count));
			foreach (string _iter13 in achievements.Keys)
			{
				oprot.WriteString(_iter13);
				achievements[_iter13].Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (purchases != null && __isset.purchases) {
			field.Name = "purchases";
			field.Type = TType.Map;
			field.ID = 17;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, purchases.Count));
			foreach (string _iter15 in purchases.Keys)
			{
				oprot.WriteString(_iter15);
				purchases[_iter15].Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (tutorialsViewed != null && __isset.tutorialsViewed) {
			field.Name = "tutorialsViewed";
			field.Type = TType.List;
			field.ID = 18;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, tutorialsViewed.Length));
			foreach (string _iter17 in tutorialsViewed)
			{
				oprot.WriteString(_iter17);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (challengeEventUserData != null && __isset.challengeEventUserData) {
			field.Name = "challengeEventUserData";
			field.Type = TType.Struct;
			field.ID = 19;
			oprot.WriteFieldBegin(field);
			challengeEventUserData.Write(oprot);
			oprot.WriteFieldEnd();
		}
		if (arenaEventUserData != null && __isset.arenaEventUserData) {
			field.Name = "arenaEventUserData";
			field.Type = TType.Struct;
			field.ID = 20;
			oprot.WriteFieldBegin(field);
			arenaEventUserData.Write(oprot);
			oprot.WriteFieldEnd();
		}
		if (champions != null && __isset.champions) {
			field.Name = "champions";
			field.Type = TType.Map;
			field.ID = 21;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, champions.Count));
			foreach (string _iter19 in champions.Keys)
			{
				oprot.WriteString(_iter19);
				champions[_iter19].Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		if (tasks != null && __isset.tasks) {
			field.Name = "tasks";
			field.Type = TType.Map;
			field.ID = 22;
			oprot.WriteFieldBegin(field);
			oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, tasks.Count));
			foreach (string _iter21 in tasks.Keys)
			{
				oprot.WriteString(_iter21);
				tasks[_iter21].Write(oprot);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
        if (stepUpPurchases != null && __isset.stepUpPurchases)
        {
            field.Name = "stepUpPurchases";
            field.Type = TType.Map;
            field.ID = 23;
            oprot.WriteFieldBegin(field);
            oprot.WriteMapBegin(new TMap(TType.String, TType.Struct, stepUpPurchases.Count));
            foreach (string _iter21 in stepUpPurchases.Keys)
            {
                oprot.WriteString(_iter21);
                stepUpPurchases[_iter21].Write(oprot);
            }
            oprot.WriteMapEnd();
            oprot.WriteFieldEnd();
        }
		// Marks the end of the struct's fields. Without it, the reading side's field loop would
		// keep reading past this struct.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <value>
	/// The number of hero slots the player has.
	/// </value>
	public int heroSlots
	{
		get
		{
			// Reads through basicUserData with no null check, so calling this before field 1 has
			// been read or set throws a NullReferenceException. ToString calls this property
			// first.
			return basicUserData.championSlots;
		}
	}

    public bool IsFirstWinEnable
    {
        get { return ClientDataModel.current.IsFeatureEnabled(FeatureType.FIRSTWIN); }
    }

    public float FirstWinDeltaTime
    {
        // Positive while firstWinTs is still ahead of the current server timestamp, and negative
        // once it has passed.
        get { return basicUserData.firstWinTs - TimeUtility.ServerTs; }
    }

	public delegate void OnSocialDataUpdated(SocialData newSocialData);

	public event OnSocialDataUpdated onSocialDataUpdated;

	SocialData _socialData;

	/// <value>
	/// SocialData related Facebook or other services.
	/// </value>
	public SocialData socialData
	{
		get
		{
			return _socialData;
		}
		set
		{
			// Assigning, even null or the same instance, always raises onSocialDataUpdated with
			// the new value when the event has subscribers.
			_socialData = value;
			if (onSocialDataUpdated != null)
			{
				onSocialDataUpdated(_socialData);
			}
		}
	}

	/// <value>
	/// Check if user is logged with Facebook.
	/// </value>
	public bool IsLoggedWithFacebook
	{
		get
		{
			return ( socialData != null && !string.IsNullOrEmpty(socialData.facebookId) );
		}
	}

	/// <value>
	/// Check if our app has friend access permissions.
	/// </value>
	public bool HasFacebookFriendsAccess 
	{
		get 
		{
			return ( socialData != null && socialData.hasFacebookFriendsAccess );
		}
	}

	public void ResetSocialData()
	{
		// The avatar entry for this user's id is cleared only when there was social data before.
		// The property assignment after it then raises onSocialDataUpdated with an empty
		// SocialData.
		if (socialData != null)
		{
            LeaderBoards.UserAvatarsManager.UnSetUserInfo(basicUserData._id.ToString(), true, false, true);
		}

		socialData = new SocialData();
	}

	/// <value>
	/// User account type.
	/// </value>
	/// <seealso cref="AccountType"/>
	public AccountType accountType
	{
		get
		{
			// Facebook login wins over the guest flag, and an account that is neither is MOBAGE.
			return ( IsLoggedWithFacebook ? AccountType.FB 
			             : ( basicUserData.isGuest ? AccountType.GUEST : AccountType.MOBAGE ) );
		}
	}

	/// <value>
    /// User soft currency.
	/// </value>
	public int softCurrencyAmount
	{
        get
        {
            // With no currencies dictionary the getter reports 0, and the setter below does
            // nothing.
            if (currencies == null) { return 0; }
            return currencies.TryGetValue(KnownCurrency.softCurrency.ToString());
        }
		set
		{
            if (currencies == null) { return; }
            // Negative amounts are clamped to 0. The existing value is then read with a default of
            // -1, so a missing key never equals a clamped value (which is at least 0). Example: no
            // soft-currency entry and value -5 gives 0, and -1 != 0, so 0 is stored and
            // onSoftCurrencyChanged fires. Setting the same amount again changes nothing and
            // raises no event.
            value = Mathf.Max(value, 0);
            int updatedCurrency = currencies.TryGetValueDefault(KnownCurrency.softCurrency.ToString(), -1);

			if( updatedCurrency != value )
            {
                currencies[KnownCurrency.softCurrency.ToString()] = value;
			
				if( onSoftCurrencyChanged != null ) 
				{
					onSoftCurrencyChanged(this);
				}
            }
		}
	}

	/// <value>
    /// User hard currency.
	/// </value>
	public int hardCurrentyAmount
	{
		get
		{
            if (currencies == null) { return 0; }
            return currencies.TryGetValue(KnownCurrency.asc.ToString());
        }
		set
		{
            if (currencies == null) { return; }
            value = Mathf.Max(value, 0);
            // Same scheme as the soft-currency setter. Here the event carries the new clamped
            // amount instead of the profile.
            int updatedCurrency = currencies.TryGetValueDefault(KnownCurrency.asc.ToString(), -1);

            if ( updatedCurrency != value )
            {
                currencies[KnownCurrency.asc.ToString()] = value;

                if (onHardCurrencyChanged != null)
                {
                    onHardCurrencyChanged(value);
                }
            }
		}
	}

    public event Action<UserProfile> onSoftCurrencyChanged;

    public event Action<int> onHardCurrencyChanged;

	public event Action<UserProfile> onPlayingEnergyChanged;

    /// <summary>
    /// Public so code that changes energy outside the setter can still notify listeners. The
    /// currentMissionEnergy setter calls it only when the stored amount actually changes.
    /// </summary>
    public void TriggerMissionEnergyChanged(UserProfile profile)
    {
        if (onPlayingEnergyChanged != null)
        {
            onPlayingEnergyChanged(profile);
        }
    }

    public int currentMissionEnergy
    {
        get
        {
            if (currencies == null) { return 0; }
            return currencies.TryGetValue(KnownCurrency.playingEnergy.ToString());
        }
        set
        {
            if (currencies == null) { return; }
            value = Mathf.Max(value, 0);
            // As with the other currency setters, the default of -1 makes the first write of any
            // clamped value count as a change and raise onPlayingEnergyChanged.
            int updatedCurrency = currencies.TryGetValueDefault(KnownCurrency.playingEnergy.ToString(), -1);

            if (updatedCurrency != value)
            {
                currencies[KnownCurrency.playingEnergy.ToString()] = value;

                TriggerMissionEnergyChanged(this);
            }
        }
    }

    public int maxMissionEnergy
    {
        get
        {
            // The cap comes only from the player's rank, which is itself worked out from
            // basicUserData.playerRankPoints. It is never stored in the profile.
            return UserProgressionUtils.MaxMissionEnergy(playerRank);
        }
    }

    public int eventEnergy
    {
        get
        {
            // The sum of the active event's free and paid ticket currencies. Both are 0 when
            // SWTDEventManager has no current event.
            return freeTicketsAmount + premiumTicketsAmount;
        }
    }

    public int freeTicketsAmount
    {
        get
        {
            SWTDEventDM currentEvent = SWTDEventManager.instance.currentEvent;
            if(currentEvent == null)
            {
                return 0;
            }

            // The currency id comes from the current event's definition, so the same profile
            // reports different amounts as events change.
            return currencies.TryGetValue(currentEvent.free_CurrencyId);
        }
    }

	public int raidTickets
	{
		get
		{
			// The raid ticket currency id is looked up each time from missionsControlVarsDM
			// instead of being a known currency.
			return currencies.TryGetValue(ClientDataModel.current.missionsControlVarsDM.missionRaid_CurrencyId);
		}
	}

    public int premiumTicketsAmount
    {
        get
        {
            SWTDEventDM currentEvent = SWTDEventManager.instance.currentEvent;
            if(currentEvent == null)
            {
                return 0;
            }

            return currencies.TryGetValue(currentEvent.paid_CurrencyId);
        }
    }

	/// <value>
	/// User Rank
	/// </value>
    public int playerRank
    {
        get
        {
            // Rank is not stored. It is worked out from the raw rank points each time it is read.
            return UserProgressionUtils.PlayerXpToRank(basicUserData.playerRankPoints);
        }
    }

    public int epBoostAmount
    {
        get
        {
            return currencies.TryGetValue(KnownCurrency.EPBoost.ToString());
        }
    }

    public Faction lastFactionPlayed
    {
        get
        {
            // Falls back to Faction.REBELS when no last mission can be found. The mission id must
            // exist in missionsDM, or the indexer throws.
            MissionProgress lastMissionPlayed = MissionUtils.GetLastMissionPlayed();
            if (lastMissionPlayed != null)
            {
                return ClientDataModel.current.missionsDM[lastMissionPlayed.id].faction;
            }
            return Faction.REBELS;
        }
    }

    public bool IsInFrenzy
    {
        get
        {
            // False when no challenge event data is loaded. Otherwise true only while the server
            // time is strictly before frenzyEndTs.
            return challengeEventUserData != null && TimeUtility.ServerTs < challengeEventUserData.frenzyEndTs;
        }
    }

    public void AddMissionEnergy(int value = 1)
	{
        // Goes through the currentMissionEnergy setter, so the result is clamped at 0 and
        // onPlayingEnergyChanged fires when the amount changes. Example: energy 3 and value -5
        // stores 0.
        currentMissionEnergy += value;
	}
	
	public void AddEventEnergy(int value = 1)
    {
        SWTDEventDM currentEvent = SWTDEventManager.instance.currentEvent;
        if (currentEvent != null)
        {
            // Writes straight to the dictionary, with no clamping and no event. Nothing happens
            // when no event is running.
            int currentEvents = currencies.TryGetValue(currentEvent.free_CurrencyId) + value;
            currencies[currentEvent.free_CurrencyId] = currentEvents;
        }
	}
	
    public void AddSoftCurrency(int value = 1)
    {
        // Unlike softCurrencyAmount's setter, this writes the dictionary directly. The sum is not
        // clamped and onSoftCurrencyChanged is not raised.
        int softCurrency = softCurrencyAmount + value;
        currencies[KnownCurrency.softCurrency.ToString()] = softCurrency;
    }

    public void AddCurrency(string currencyId, int value)
    {
        // Creates the entry when it is missing and adds the value to whatever amount the helper
        // returns. No event is raised for any currency, including soft or hard currency.
        int currentAmount = currencies.TryGetValue(currencyId);
        currencies[currencyId] = currentAmount + value;
    }

    public bool IsChampionInCurrentDeck(ChampionInstance champion)
    {
        // The deck is chosen from the champion's own force side, so a champion only counts when it
        // sits in the deck of its side.
        return champion != null && currentDeck(champion.championDM.forceSide).ContainsKey(champion.id);
    }

    public bool CanParticipateInEvent(ForceSide side)
    {
        // Each side is gated by its own gate mission from SWTDEventManager. Any other side value,
        // such as NONE, returns false.
        if(side == ForceSide.DARK_SIDE)
        {
            return MissionUtils.IsMissionComplete(SWTDEventManager.instance.missionGateDS);
        }
        else if(side == ForceSide.LIGHT_SIDE)
        {
            return MissionUtils.IsMissionComplete(SWTDEventManager.instance.missionGateLS);
        }

        return false;
    }

    /// <summary>
    /// Does nothing unless ClientDataModel.current exists, because every step reads definitions
    /// from it. The order matters. Relics come first so each instance has its relicDM and unknown
    /// ones are removed before towers look them up. Champions are processed before decks, and decks
    /// before stats, because the deck instance maps and cached stats reference processed champion
    /// instances.
    /// </summary>
    public void PostRead()
	{
		if (ClientDataModel.current == null)
		{
			return;
		}
		Log.Info("UserProfile.PostRead +");
		PostProcessRelics();
		PostProcessTowers();
		PostProcessChampions();
		PostProcessDecks();
		PostProcessMissionProgress();
		PostProcessAchievements();
		PostProcessTasks();
        PostProcessStepUpPurchases();
		if (enableStatsCache)
		{
			CacheHeroStats(false);
		}
		Log.Info("UserProfile.PostRead -");
	}

	/// <summary>
	/// A lighter refresh for when only champion data has changed. Stats and deck caches are always
	/// rebuilt here, whatever enableStatsCache says, and then UserProfileManager is told the
	/// profile was updated.
	/// </summary>
	public void PostProcessOnlyChampions()
	{
		PostProcessChampions();
		CacheHeroStats(false);
		UserProfileManager.instance.OnUpdated();
	}

	public bool HasPurchasesLeft(StoreOfferDM storeOfferDM)
	{
        // A limit of zero or less means the offer is unlimited. Otherwise the count is compared
        // with the stored purchase record. Example: limit 3 with amount 2 returns true, amount 3
        // returns false, and no record at all returns true.
        if (storeOfferDM.limitPerUser <= 0) { return true; }
        Purchase purchase;
		return (!purchases.TryGetValue(storeOfferDM.id, out purchase) || purchase.amount < storeOfferDM.limitPerUser);
	}
	public enum StatType
	{
		Attack,
		Hp
	}

    /// <summary>
    /// Holds one stat bonus being summed up. originalValue is the base for percentage perks, and
    /// increasedValue builds up across perks. Init resets only the total, so one instance can be
    /// reused.
    /// </summary>
    public class PerksIncreaseResult
    {
        public PerksIncreaseResult(float originalValue, PerkStatType statType)
        {
            this.originalValue = originalValue;
            this.statType = statType;
        }

        public float originalValue { get; private set; }
        public float increasedValue;
        public PerkStatType statType { get; private set; }

        public void Init()
        {
            increasedValue = 0;
        }
    }
	/// <summary>
	/// Runs the same pass for the dark side and then the light side. Each equipped slot gets its
	/// relic definition, and its relic instance is marked equipped with its owner tower id and
	/// side. Slots whose relic id is not in UserProfileManager's current profile are logged and
	/// then filtered out after the inner loop, which drops every slot carrying that id. Both side
	/// entries must exist in towers, or the indexer throws.
	/// </summary>
	void PostProcessTowers()
	{
		HashSet<string> slotsToRemove = new HashSet<string>();
		{
			ForceSideTowers currentTowers = towers[ForceSide.DARK_SIDE];
			foreach (TowerClassInfo towerInfo in currentTowers.towers)
			{
				TowerDM towerDM = ClientDataModel.current.baseTowers[towerInfo.id];
				slotsToRemove.Clear();
				foreach (RelicEquipSlot relicSlot in towerInfo.relics)
				{
					RelicInstance relicInstance = UserProfileManager.instance.userProfile.relics.TryGetValue(relicSlot.relicId);
					if (relicInstance == null)
					{
						Log.Warning("Relic id [{0}] not found in user's profile for tower [{1}] [DarkSide] in slot [{2}]", relicSlot.relicId, towerInfo.id, relicSlot.position);
						slotsToRemove.Add(relicSlot.relicId);
						continue;
					}
					relicSlot.relicDM = ClientDataModel.current.relicsDM[relicInstance.relicId];
					relicInstance.equipped = true;
					relicInstance.owner = ( ( towerDM == null ) ? string.Empty : towerDM.id );
					relicInstance.currentSide = ForceSide.DARK_SIDE;
				}
				//Remove when the relic doesn't exist
				if (slotsToRemove.Count > 0)
				{
					// The relics array is replaced by a filtered copy instead of being changed in
					// place. The HashSet lets the filter test each slot's id in constant time.
					towerInfo.relics = towerInfo.relics.Where(w => !slotsToRemove.Contains(w.relicId)).ToArray();
				}
			}
		}
		{
			ForceSideTowers currentTowers = towers[ForceSide.LIGHT_SIDE];
			foreach (TowerClassInfo towerInfo in currentTowers.towers)
			{
				TowerDM towerDM = ClientDataModel.current.baseTowers[towerInfo.id];
				slotsToRemove.Clear();
				foreach (RelicEquipSlot relicSlot in towerInfo.relics)
				{
					RelicInstance relicInstance = UserProfileManager.instance.userProfile.relics.TryGetValue(relicSlot.relicId);
					if (relicInstance == null)
					{
						Log.Warning("Relic id [{0}] not found in user's profile for tower [{1}] [LightSide] in slot [{2}]", relicSlot.relicId, towerInfo.id, relicSlot.position);
						slotsToRemove.Add(relicSlot.relicId);
						continue;
					}
					relicSlot.relicDM = ClientDataModel.current.relicsDM[relicInstance.relicId];
					relicInstance.equipped = true;
					relicInstance.owner = ( ( towerDM == null ) ? string.Empty : towerDM.id );
					relicInstance.currentSide = ForceSide.LIGHT_SIDE;
				}
				//Remove when the relic doesn't exist
				if (slotsToRemove.Count > 0)
				{
					towerInfo.relics = towerInfo.relics.Where(w => !slotsToRemove.Contains(w.relicId)).ToArray();
				}
			}
		}
	}

	void PostProcessRelics()
	{
		List<string> removedKeys = new List<string>();
		// Unknown relics are collected first and removed afterwards. Removing from a Dictionary
		// while enumerating it throws InvalidOperationException.
		foreach (KeyValuePair<string, RelicInstance> kv in relics)
		{
			kv.Value.relicDM = ClientDataModel.current.relicsDM.TryGetValue(kv.Value.relicId);
			if (kv.Value.relicDM == null)
			{
				removedKeys.Add(kv.Key);
				Log.Warning("Removing relic instance not defined in datamodel. RelicId: {0}", kv.Value.relicId);
			}
		}
		foreach (string id in removedKeys)
		{
			relics.Remove(id);
		}

		lightSideRelicsByClass = new Dictionary<TowerClass, RelicStatsManager>();
		darkSideRelicsByClass = new Dictionary<TowerClass, RelicStatsManager>();

		// A manager is added for every TowerClass value on both sides, even when no tower of that
		// class exists, in which case its slot list is empty. That way the later indexer lookups
		// by class always find a key. The slot lists are copies of the towers' arrays at this
		// moment.
		foreach (TowerClass towerClass in Enum.GetValues(typeof(TowerClass)))
		{
			TowerClassInfo towerInfo = GetTowerInfoByClass(towerClass, ForceSide.LIGHT_SIDE);
			List<RelicEquipSlot> towerRelics = towerInfo == null ? new List<RelicEquipSlot>() : new List<RelicEquipSlot>(towerInfo.relics);
			lightSideRelicsByClass.Add(towerClass, new RelicStatsManager(towerRelics, RelicType.TOWER));

			towerInfo = GetTowerInfoByClass(towerClass, ForceSide.DARK_SIDE);
			towerRelics = towerInfo == null ? new List<RelicEquipSlot>() : new List<RelicEquipSlot>(towerInfo.relics);
			darkSideRelicsByClass.Add(towerClass, new RelicStatsManager(towerRelics, RelicType.TOWER));
		}
	}

	void PostProcessChampions()
	{
		// Without champions the pass is skipped with a warning. Deck and task post-processing
		// later assume champions is present.
		if (this.champions == null)
		{
			Log.Warning("There is no champions to process. PostProcessChampions");
			return;
		}

		foreach (KeyValuePair<string, ChampionInstance> kv in this.champions)
		{
			kv.Value.PostProcess();
		}
	}

	void PostProcessDecks()
	{
		// New instance maps are built each time. Deck ids with no owned champion are left out
		// quietly, and the same id appearing twice in a deck array would make Add throw.
		decks.lightSideDeckInstances = new Dictionary<string, ChampionInstance>();
		decks.darkSideDeckInstances = new Dictionary<string, ChampionInstance>();
		foreach (string championId in decks.lightSide)
		{
			if (this.champions.ContainsKey(championId))
			{
				decks.lightSideDeckInstances.Add(championId, this.champions[championId]);
			}
		}
		foreach (string championId in decks.darkSide)
		{
			if (this.champions.ContainsKey(championId))
			{
				decks.darkSideDeckInstances.Add(championId, this.champions[championId]);
			}
		}
	}

	void PostProcessMissionProgress()
	{
		foreach (string id in missions.Keys)
		{
			if (!ClientDataModel.current.missionsDM.ContainsKey(id))
			{
				Log.Error("User mission doesn't exists in current datamodel. MissionId: {0}", id);
				continue;
			}

			// Only the force side is copied from the definition. Progress entries with no
			// definition keep their current forceSide and are logged as errors.
			missions[id].forceSide = ClientDataModel.current.missionsDM[id].forceSide;
		}
	}

	void PostProcessAchievements()
	{
		foreach (KeyValuePair<string, Achievement> pair in achievements)
		{
			AchievementDM achievementDM;
			// Entries with no matching definition keep whatever achievementDM they already had.
			if (ClientDataModel.current.TryGetAchievement(pair.Key, out achievementDM))
			{
				pair.Value.achievementDM = achievementDM;
			}
		}
	}

	void PostProcessTasks()
	{
		foreach(ChampionInstance instance in champions.Values)
		{
			// Every champion is first marked as not in a task. Each task definition's progress
			// then points at this profile's task with the same id, as given by the helper's
			// lookup.
			instance.isInTask = false;
		}

		foreach(TaskDM taskDM in ClientDataModel.current.tasksDM.Values)
		{
			taskDM.progress.taskInstance = tasks.TryGetValue(taskDM.id);
		}
	}

    void PostProcessStepUpPurchases()
    {
        // Does nothing when no step-up offers are defined. Otherwise every offer starts at loop 1
        // before any purchase data is applied.
        if (ClientDataModel.current.stepUpStoreOffersDM == null || ClientDataModel.current.stepUpStoreOffersDM.Count == 0) { return; }
        
        foreach (StepUpStoreOfferDM stepUpStoreOfferDM in ClientDataModel.current.stepUpStoreOffersDM.Values)
        {
            stepUpStoreOfferDM.currentLoopTimes = 1;

            if (stepUpStoreOfferDM.steps == null || stepUpStoreOfferDM.steps.Length == 0)
                continue;

            if (stepUpPurchases == null || stepUpPurchases.Count == 0)
                continue;

            var stepUpPurchase = stepUpPurchases.TryGetValue(stepUpStoreOfferDM.id);
            if (stepUpPurchase == null || stepUpPurchase.purchases == null || stepUpPurchase.purchases.Count == 0)
                continue;

            foreach (StepUpOfferDM stepUpOfferDM in stepUpStoreOfferDM.steps)
            {
                // Each step's purchase count is taken from the stored purchases by the step's main
                // store offer id, with 0 when the step has never been bought.
                stepUpOfferDM.currentPurchaseTimes = stepUpPurchase.purchases.TryGetValueDefault(stepUpOfferDM.main_StoreOfferId, 0);
            }

            if (stepUpStoreOfferDM.steps[0].isInfinite)
            {
                stepUpStoreOfferDM.currentLoopTimes = 1;
                stepUpStoreOfferDM.currentStepUpOfferIndex = 0;
                return;
            }

            StepUpOfferDM lastOffer = stepUpStoreOfferDM.steps[stepUpStoreOfferDM.steps.Length - 1];
            // Integer division turns the last step's purchases into completed loops. Example: last
            // step limit 2 with 2 purchases gives 2 / 2 + 1 = loop 2.
            stepUpStoreOfferDM.currentLoopTimes = lastOffer.isInfinite ? 1 : lastOffer.currentPurchaseTimes / lastOffer.purchaseLimit + 1;

            // Picks the first step that is infinite or still below its limit scaled by the loop
            // count. Example: three limit-2 steps bought 4, 3 and 2 times give loop 2 and limit 4.
            // Step 0 (4 < 4) fails and step 1 (3 < 4) is chosen. If no step qualifies,
            // currentStepUpOfferIndex keeps its previous value.
            for (int i = 0, length = stepUpStoreOfferDM.steps.Length; i < length; i++)
            {
                var step = stepUpStoreOfferDM.steps[i];
                if (step.isInfinite)
                {
                    stepUpStoreOfferDM.currentStepUpOfferIndex = i;
                    break;
                }

                int limit = stepUpStoreOfferDM.currentLoopTimes * step.purchaseLimit;
                if (step.currentPurchaseTimes < limit)
                {
                    stepUpStoreOfferDM.currentStepUpOfferIndex = i;
                    break;
                }
            }
        }
    }

	/// <summary>
	/// Re-marks every relic equipped on the given side's towers with its owner tower id and side.
	/// It uses the relics indexer, so any slot id not owned by this profile throws
	/// KeyNotFoundException instead of being pruned as in PostProcessTowers.
	/// </summary>
	public void UpdateTowerEquipment(ForceSide forceSide)
	{
		ForceSideTowers forceSideTowers = towers[forceSide];
		foreach (TowerClassInfo towerInfo in forceSideTowers.towers)
		{
			TowerDM towerDM = ClientDataModel.current.baseTowers[towerInfo.id];
			foreach (RelicEquipSlot relicSlot in towerInfo.relics)
			{
				RelicInstance relicInstance = relics[relicSlot.relicId];
				relicInstance.equipped = true;
				relicInstance.owner = ( ( towerDM == null ) ? string.Empty : towerDM.id );
				relicInstance.currentSide = forceSide;
			}
		}
	}

	public static int CalculateCurveValueInt(int minValue, int maxValue, int maxLevel, int level, float curveModifier)
	{
		// The cast truncates toward zero. Example: a float result of 47.5 becomes 47.
		return (int)(CalculateCurveValueFloat(minValue, maxValue, maxLevel, level, curveModifier));
	}

	/// <summary>
	/// Maps level onto the range [minValue, maxValue]. normalizedLevel is 0 at level 1 and 1 at
	/// maxLevel. curveModifier sets the shape in between: at 1 growth is linear, and below 1 it
	/// starts slower. Example: min 10, max 110, maxLevel 11, level 6, modifier 0.5 gives normalized
	/// 0.5 and 100*0.5*(0.5+0.25)+10 = 47.5. With maxLevel 1 the divisor is zero, which in float
	/// arithmetic gives NaN or infinity rather than an exception.
	/// </summary>
	public static float CalculateCurveValueFloat(int minValue, int maxValue, int maxLevel, int level, float curveModifier)
	{
		float range = (maxValue - minValue);
		float normalizedLevel = (((level - 1) * 1f) / ((maxLevel - 1) * 1f));
		
		return (range * normalizedLevel) * (normalizedLevel + curveModifier * ( 1 - normalizedLevel ) ) + minValue;
	}

	public void CacheHeroStats(bool checkEliteHeroes = false)
	{
		if (this.champions == null)
		{
			Log.Warning("There is no champions to process. CacheHeroStats");
			return;
		}

		// Champions whose definition is missing are logged and skipped, so their base vars stay as
		// they were. Both deck caches are then refreshed, so they point at the current champion
		// instances.
		foreach (ChampionInstance ci in this.champions.Values)
		{
			ChampionDM championDM = ci.championDM;
			if (championDM == null)
			{
				Log.Error("Trying to calc stats for an hero that doesn't exists in current datamodel: {0}", ci.championId);
				continue;
			}
            ci.SetBaseVars();
        }

		CacheNormalDecks();
		CacheArenaDecks();
	}

	/// <summary>
	/// Returns 999f with an error log when the rarity is missing. Otherwise the multiplier comes
	/// from the per-level table, or from the global maximum for levels not in it. The result is the
	/// lowest rarity's base stat times that multiplier, plus the given rarity's own base stat.
	/// Example: base damage 10, multiplier 1.5 and rarity damage 4 give 19.
	/// </summary>
	public static float GetHeroStatValueByLevel(ChampionDM championDM, StatType statType, ChampionRarityDM rarityDM, int level)
    {
		float stat = 0;
		if (rarityDM == null)
		{
			Log.Error("GetHeroStatValueByLevel: Missing rarityDM");
			return 999f;
		}

        ClientDataModel data = ClientDataModel.current;
		switch (statType)
		{
			case StatType.Attack:
                float maxDamageBoost = data.championDamageStatMultipliersDM.ContainsKey(level) ? data.championDamageStatMultipliersDM[level].multiplier : data.maxChampionDamageStatMultiplier;
				stat = (championDM.minChampionRarityDM.minDamage * maxDamageBoost) + rarityDM.minDamage;
				break;
			case StatType.Hp:
				float maxHPBoost = data.championHPStatMultipliersDM.ContainsKey(level) ? data.championHPStatMultipliersDM[level].multiplier : data.maxChampionHPStatMultiplier;
				stat = (championDM.minChampionRarityDM.minHP * maxHPBoost) + rarityDM.minHP;
				break;
		}

		return stat;
	}

	/// <summary>
	/// Convenience overload that throws away the refresh timestamp.
	/// </summary>
	public int RemainingRaidsThisPeriod(MissionDM missionDM, int difficulty)
	{
		long expiration;
		return RemainingRaidsThisPeriod(missionDM, difficulty, out expiration);
	}
	/// <summary>
	/// difficulty is one-based, so info[difficulty - 1] is its entry. Returns 0 when definitions or
	/// progress are missing, and the full daily limit when this difficulty has never been raided or
	/// its period has ended. refreshTs stays 0 on every early return.
	/// </summary>
	public int RemainingRaidsThisPeriod(MissionDM missionDM, int difficulty, out long refreshTs)
	{
		refreshTs = 0;

		MissionInfoDM missionInfo = ClientDataModel.current.missionsInfoDM.TryGetValue(missionDM.id);

		if (missionInfo == null || missions == null)
			return 0;

		if(missionInfo.info == null || missionInfo.info.Length < difficulty)
			return 0;

		MissionInfoObjectDM missionInfoObjectDM = missionInfo.info[difficulty - 1];
		if (missionInfoObjectDM == null)
			return 0;

		MissionProgress missionProgress = missions.TryGetValue(missionDM.id);
		if (missionProgress == null)
			return 0;

		MissionRaid missionRaid = missionProgress.raided.TryGetValue(difficulty.ToString());
		
		if (missionRaid == null)
			return missionInfoObjectDM.raidDailyLimit;

		// firstTs plus the period converted from hours to milliseconds. Example: 24 hours adds
		// 86,400,000.
		refreshTs = missionRaid.firstTs + ClientDataModel.current.missionsControlVarsDM.missionRaidPeriodInHours * 60 * 60 * 1000;

		if (refreshTs < TimeUtility.ServerTs)
			return missionInfoObjectDM.raidDailyLimit;

		// The remaining count is never negative. Example: limit 5 with 2 raids leaves 3, and 7
		// raids leaves 0.
		return Mathf.Clamp(missionInfoObjectDM.raidDailyLimit - missionRaid.times, 0, int.MaxValue);
	}

	public bool CanRaidMissions()
	{
		return playerRank >= ClientDataModel.current.missionsControlVarsDM.requiredPlayerRankForRaid;
	}

	public bool CanMultipleRaidMissions()
	{
		return playerRank >= ClientDataModel.current.missionsControlVarsDM.requiredPlayerRankForMultipleRaid;
	}

    /// <summary>
    /// Resets each result, sorts the champion's rarity list in place by ascending rarityLevel, and
    /// sums perk effects from every rarity up to and including rarityLevel. Sorting is what makes
    /// the early break correct, and it reorders the shared definition list. Quantity effects add
    /// their value, and percentage effects add a share of originalValue without compounding.
    /// Example: base 100 with +5 quantity and 0.1 percentage gives increasedValue 15.
    /// </summary>
    public static void GetFullPerksIncreaseValue(ChampionDM championDM, int rarityLevel, List<PerksIncreaseResult> perksIncreaseResult)
    {
        perksIncreaseResult.ForEach(delegate (PerksIncreaseResult s) { s.Init(); });
        championDM.championRaritiesDM.Sort(delegate (ChampionRarityDM a, ChampionRarityDM b)
        {
            return a.rarityLevel - b.rarityLevel;
        });

        for (int rarityIndex = 0; rarityIndex < championDM.championRaritiesDM.Count; rarityIndex++)
        {
            ChampionRarityDM rarity = championDM.championRaritiesDM[rarityIndex];
            if (rarity.rarityLevel > rarityLevel)
                break;

            for (int i = 0; i < rarity.perksDM.Count; i++)
            {
                PerkDM perk = rarity.perksDM[i];
                for (int j = 0; j < perk.effects.Length; j++)
                {
                    PerkEffectDM effect = perk.effects[j];

                    for (int k = 0; k < perksIncreaseResult.Count; k++)
                    {
                        PerksIncreaseResult result = perksIncreaseResult[k];
                        if (effect.perkStatType == result.statType)
                        {
                            if (effect.amountType == AmountType.QUANTITY)
                            {
                                result.increasedValue += effect.value;
                            }
                            else if (effect.amountType == AmountType.PERCENTAGE)
                            {
                                result.increasedValue += (result.originalValue * effect.value);
                            }
                            else
                            {
                                Log.Error("{0}: not valid amount type", result.statType);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works in two passes. The first finds the level cap from the rarity's base max level plus any
    /// level-cap perks, rounded down (base 30 plus a quantity 5 perk gives 35). The second
    /// evaluates each requested stat at that cap and adds its stat perks. requests keeps the index
    /// order of statTypes, so results line up by position, and a repeated stat type just overwrites
    /// the same key.
    /// </summary>
    public static Dictionary<StatType, float> GetFullChampionStats(ChampionDM championDM, ChampionRarityDM rarity, params StatType[] statTypes)
    {
        List<PerksIncreaseResult> increasedLevelRequest = new List<PerksIncreaseResult>();
        increasedLevelRequest.Add(new PerksIncreaseResult(rarity.baseMaxLevel, PerkStatType.CHAMPION_LVL_CAP_INCREASE));
        GetFullPerksIncreaseValue(championDM, rarity.rarityLevel, increasedLevelRequest);

        int levelCap = Extensions.FloorToInt(rarity.baseMaxLevel + increasedLevelRequest[0].increasedValue);

        List<PerksIncreaseResult> requests = new List<PerksIncreaseResult>();

        for (int i = 0; i < statTypes.Length; i++)
        {
            StatType statType = statTypes[i];
            float originalValue = GetHeroStatValueByLevel(championDM, statType, rarity, levelCap);
            // Armor is only the starting value. Both StatType members are mapped by the switch, so
            // every request ends up as attack damage or max HP.
            PerkStatType perkStatType = PerkStatType.CHAMPION_ARMOR;

            switch (statType)
            {
                case StatType.Attack:
                    perkStatType = PerkStatType.CHAMPION_ATTACK_DAMAGE;
                    break;
                case StatType.Hp:
                    perkStatType = PerkStatType.CHAMPION_MAX_HP;
                    break;
            }

            requests.Add(new PerksIncreaseResult(originalValue, perkStatType));
        }

        GetFullPerksIncreaseValue(championDM, rarity.rarityLevel, requests);

        Dictionary<StatType, float> stats = new Dictionary<StatType, float>();

        for (int i = 0; i < statTypes.Length; i++)
        {
            StatType statType = statTypes[i];
            stats[statType] = requests[i].originalValue + requests[i].increasedValue;
        }

        return stats;
    }

    /// <summary>
    /// Returns the manager's modified value for the class, or 0 when the side is neither light nor
    /// dark. It needs the per-class dictionaries from PostProcessRelics, which hold an entry for
    /// every TowerClass.
    /// </summary>
    public float GetRelicsIncreaseValueForTower(float originalValue, TowerClass towerClass, RelicModifierType relicStatType, ForceSide forceSide)
	{
		float increaseValue = 0;
		RelicStatsManager relicStatsManager = null;

		if (forceSide == ForceSide.DARK_SIDE)
		{
			relicStatsManager = this.darkSideRelicsByClass[towerClass];
		}
		else if (forceSide == ForceSide.LIGHT_SIDE)
		{
			relicStatsManager = this.lightSideRelicsByClass[towerClass];
		}
		else
		{
			return increaseValue;
		}

		increaseValue =  relicStatsManager.GetModifiedValue(originalValue, relicStatType);

        return increaseValue;
	}
    /// <summary>
    /// Adds up tower perk bonuses from every champion id in the chosen side's normal deck array.
    /// NONE returns 0, and any deck id not in champions makes the indexer throw.
    /// </summary>
    public float GetPerksIncreaseValueForTower(float originalValue,TowerClass towerClass,PerkStatType perkStatType,ForceSide forceSide)
    {
        float result = 0;
        if(forceSide == ForceSide.NONE)
        {
            return result;
        }

        string[] deck = forceSide == ForceSide.DARK_SIDE ? decks.darkSide : decks.lightSide;

        foreach(string championId in deck)
        {
            result += GetPerksIncreaseValueForTower(originalValue,towerClass,perkStatType,champions[championId]);
        }

        return result;
    }

    /// <summary>
    /// Walks the champion definition's rarity ids in order, skipping blank ones, and adds the perks
    /// of each rarity. It stops after the rarity the champion currently has, found by reference, so
    /// higher rarities add nothing.
    /// </summary>
    public float GetPerksIncreaseValueForTower(float originalValue, TowerClass towerClass, PerkStatType perkStatType, ChampionInstance champion)
    {
        float result = 0;

        for (int i = 0; i < champion.championDM.championRarityIds.Length; i++)
        {
            string rarityId = champion.championDM.championRarityIds[i];
            if(string.IsNullOrEmpty(rarityId))
            { 
                continue; 
            }

            ChampionRarityDM rarityDM = ClientDataModel.current.championRaritiesDM[rarityId];
            result += GetPerksIncreaseValueForTower(originalValue, towerClass, perkStatType, champion ,rarityDM);

            if(champion.championRarityDM == rarityDM)
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Counts only non-null perks that the champion has unlocked for this rarity, and only effects
    /// matching both the tower class and the stat type. A percentage adds originalValue * value and
    /// a quantity adds value. Any other amount type is logged and adds nothing.
    /// </summary>
    public float GetPerksIncreaseValueForTower(float originalValue,TowerClass towerClass,PerkStatType perkStatType,ChampionInstance champion,ChampionRarityDM rarityDM)
    {
        float result = 0;
        foreach(PerkDM perk in rarityDM.perksDM)
        {
            if(perk == null)
            { 
                continue;
            }

            if (!champion.IsPerkUnlocked(perk,rarityDM))
            {
                continue;
            }

            foreach(PerkEffectDM effect in perk.effects)
            {
                if(effect.towerClass != towerClass)
                {
                    continue;
                }

                if(effect.perkStatType != perkStatType)
                {
                    continue;
                }

                if(effect.amountType == AmountType.PERCENTAGE)
                {
                    result += originalValue * effect.value;
                }
                else if(effect.amountType == AmountType.QUANTITY)
                {
                    result += effect.value;
                }
                else
                {
                    Log.Warning("GetPerksIncreaseValue... amount type does not apply: amountType = " + effect.amountType.ToString());
                }
            }
        }
        return result;
    }

	/// <summary>
	/// Set lazily by currentDeck to the decks' instance dictionaries and then kept up to date by
	/// CacheNormalDecks. Once assigned, they are not re-read from decks.
	/// </summary>
	public Dictionary<string, ChampionInstance> lightSideCachedDeck;
	public Dictionary<string, ChampionInstance> darkSideCachedDeck;

	/// <summary>
	/// The first call for either side links both cached fields to the dictionaries built by
	/// PostProcessDecks. Any side other than light or dark returns null.
	/// </summary>
	public Dictionary<string, ChampionInstance> currentDeck(ForceSide side)
	{
		if( lightSideCachedDeck == null )
		{
			lightSideCachedDeck = decks.lightSideDeckInstances;
		}
		if( darkSideCachedDeck == null )
		{
			darkSideCachedDeck = decks.darkSideDeckInstances;
		}
		
		if( side == ForceSide.LIGHT_SIDE )
		{
			return lightSideCachedDeck;
		}
		else if( side == ForceSide.DARK_SIDE )
		{
			return darkSideCachedDeck;
		}
		
		return null;
	}

	void CacheNormalDecks()
	{
		string[] keys;

		if (lightSideCachedDeck != null)
		{
			// Keys are copied to an array first, because removing entries while enumerating the
			// dictionary would throw. Each remaining entry is swapped for the current instance in
			// champions, and ids no longer owned are dropped. Nothing is done until currentDeck
			// has created the caches.
			keys = lightSideCachedDeck.Keys.ToArray();
			foreach (string key in keys)
			{
				if (this.champions.ContainsKey(key))
				{
					lightSideCachedDeck[key] = this.champions[key];
				}
				else
				{
					lightSideCachedDeck.Remove(key);
				}
			}
		}

		if (darkSideCachedDeck != null)
		{
			keys = darkSideCachedDeck.Keys.ToArray();
			foreach (string key in keys)
			{
				if (this.champions.ContainsKey(key))
				{
					darkSideCachedDeck[key] = this.champions[key];
				}
				else
				{
					darkSideCachedDeck.Remove(key);
				}
			}
		}
	}

	public Dictionary<string, ChampionInstance> cachedLightSideArenaDeck;
	public Dictionary<string, ChampionInstance> cachedDarkSideArenaDeck;

	/// <summary>
	/// Rebuilds the arena caches if either is missing. Before the tutorial is done, every side
	/// except dark, including NONE, gets the light-side arena deck.
	/// </summary>
	public Dictionary<string, ChampionInstance> currentArenaDeck(ForceSide side)
	{
		if( cachedLightSideArenaDeck == null || cachedDarkSideArenaDeck == null )
		{
			CacheArenaDecks();
		}
		if( side == ForceSide.DARK_SIDE )
		{
			return cachedDarkSideArenaDeck;
		}
		else if( side == ForceSide.LIGHT_SIDE || TutorialState.IsDone == false )
		{
			return cachedLightSideArenaDeck;
		}
		
		return null;
	}

	void CacheArenaDecks()
	{
		// Missing containers are filled in so the loops below and the callers never see null.
		// Creating arenaEventUserData goes through its setter, which also sets its __isset flag,
		// so a later Write sends the new empty arena data.
		if( arenaEventUserData == null )
		{
			arenaEventUserData = new ArenaEventBasicData();
		}
		if( arenaEventUserData.decks == null )
		{
			arenaEventUserData.decks = new HeroDecks();
		}
		if( arenaEventUserData.decks.lightSideDeckInstances == null )
		{
			arenaEventUserData.decks.lightSideDeckInstances = new Dictionary<string, ChampionInstance>();
		}
		if( arenaEventUserData.decks.darkSideDeckInstances == null )
		{
			arenaEventUserData.decks.darkSideDeckInstances = new Dictionary<string, ChampionInstance>();
		}
		if( arenaEventUserData.decks.lightSide == null )
		{
			arenaEventUserData.decks.lightSide = new string[0];
		}
		if( arenaEventUserData.decks.darkSide == null )
		{
			arenaEventUserData.decks.darkSide = new string[0];
		}
		
		foreach( string champId in arenaEventUserData.decks.lightSide )
		{
			ChampionInstance instance = champions.TryGetValue(champId);
			if( instance != null )
			{
				// Set by id, so a later call (each stats refresh caches the decks again) finds the
				// instance already there.
				arenaEventUserData.decks.lightSideDeckInstances[champId] = champions[champId];
			}
			else
			{
				Log.Warning("Hero instance not found in current hero list. Skipping arena hero lightSideInstance: {0}", champId);
			}
		}
		foreach( string champId in arenaEventUserData.decks.darkSide )
		{
			ChampionInstance instance = champions.TryGetValue(champId);
			if( instance != null )
			{
				arenaEventUserData.decks.darkSideDeckInstances[champId] = champions[champId];
			}
			else
			{
				Log.Warning("Hero instance not found in current hero list. Skipping arena hero darkSideInstance: {0}", champId);
			}
		}

        cachedLightSideArenaDeck = arenaEventUserData.decks.lightSideDeckInstances;
        cachedDarkSideArenaDeck = arenaEventUserData.decks.darkSideDeckInstances;
	}

    public TowerClassInfo GetTowerInfoByClass(TowerClass towerClass, ForceSide sideToUse)
    {
        // Before the tutorial is finished, NONE is treated as the light side. Otherwise the side
        // is looked up as given, and the indexer throws KeyNotFoundException if towers has no
        // entry for it. Returns null when no tower of that class exists.
        if( sideToUse == ForceSide.NONE && TutorialState.IsDone == false )
            sideToUse = ForceSide.LIGHT_SIDE;

        ForceSideTowers forceSide =  towers[sideToUse];
        foreach(TowerClassInfo tower in forceSide.towers)
        {
            if(tower.id == towerClass)
                return tower;
        }
        return null;
    }

    public List<RelicEquipSlot> GetTowerRelicByClass(TowerClass towerClass,ForceSide forceSideToUse)
    {
        List<RelicEquipSlot> relicEquipSlots = null;

        // Light and dark read the relic list of the class's manager from PostProcessRelics. Any
        // other side gets a new empty list.
        switch (forceSideToUse)
        {
            case ForceSide.DARK_SIDE:
                relicEquipSlots = darkSideRelicsByClass[towerClass].relics;
                break;
            case ForceSide.LIGHT_SIDE:
                relicEquipSlots = lightSideRelicsByClass[towerClass].relics;
                break;
            default:
                relicEquipSlots = new List<RelicEquipSlot>();
                break;
        }

        return relicEquipSlots;
    }

	/// <summary>
	/// Relies on basicUserData and decks being loaded, since heroSlots and currentDeck read them
	/// directly. Collections are formatted with their default ToString, which shows their type
	/// rather than their contents.
	/// </summary>
	public override string ToString()
	{
		return string.Format("[UserProfile: heroSlots={0}, softCurrency={1}, darkSideNormalDeck={2}, lightSideNormalDeck={3}, _id={4}, basicUserData={5}, currencies={6}, decks={7}, missions={8}, relics={9}, towers={10}, enemyCollection={11}, ]",
			heroSlots,
            softCurrencyAmount,
            currentDeck(ForceSide.DARK_SIDE),
            currentDeck(ForceSide.LIGHT_SIDE),
			this.basicUserData._id, this.basicUserData, this.currencies, this.decks, this.missions, this.relics, this.towers, this.enemiesCollection);
	}
}
