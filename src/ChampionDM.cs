/*
 * Holds one champion's static definition (combat stats, asset and bundle references, rarity ids
 * and optional sound ids) and reads and writes it as a Thrift struct. Write emits required fields
 * in ascending ID order, and emits optional ones only when their __isset flag is raised. Read
 * walks incoming fields by numeric ID and stores each one whose wire type matches. Optional values
 * sit behind properties whose setters raise those flags, so both Read and direct assignment mark
 * them for writing. Display strings are not stored; they are looked up in AppLocalization on each
 * access. Rarity and attack-sound objects are resolved from ClientDataModel.current on first
 * access and then cached.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using BridaFen.Common.Singleton;
using Thrift.Protocol;
using Thrift.Collections;
	/// <summary>
	/// The Thrift Read and Write below are an explicit encoding keyed by field ID and do not depend
	/// on this attribute.
	/// </summary>
	[Serializable]
	public class ChampionDM : AssetDM, TAbstractBase, TBase, IInteracterDM, ILocalizedName
	{
		// Fields
		private List<ChampionRarityDM> _championRaritiesDM;
		public ChampionRarityDM startingRarityDM;
		public ChampionRarityDM maxChampionRarityDM;
		public ChampionRarityDM minChampionRarityDM;
		/// <summary>
		/// Looked up anew on every get, with the key made of id plus "_name". For id "hero01" the
		/// key is "hero01_name". Nothing is cached, so each read returns whatever AppLocalization
		/// gives at that moment.
		/// </summary>
		public string name{
			get{
				return AppLocalization.instance.Get (id + "_name");
			}
		}
		/// <summary>
		/// The key comes from the enum value's name through string.Format, so a ChampionClass
		/// member Foo gives "Foo_name". An int that is not defined in the enum formats as its
		/// number, giving a key such as "7_name".
		/// </summary>
		public string championClassName {
			get {
				return AppLocalization.instance.Get (string.Format ("{0}_name", this.championClass));
			}
		}
		/// <summary>
		/// Uses a "TowerClass_" prefix rather than a "_name" suffix. affinity_TowerClass is read
		/// even when its __isset flag is false, and in that case it holds the enum's default value.
		/// </summary>
		public string championAffinityTowerClassName {
			get {
				return AppLocalization.instance.Get (string.Format ("TowerClass_{0}", this.affinity_TowerClass));
			}
		}
		/// <summary>
		/// Same key pattern as championClassName, applied to attackType. The special-attack
		/// property below does the same for special_AttackType.
		/// </summary>
		public string championNormalAttackTypeName {
			get {
				return AppLocalization.instance.Get (string.Format ("{0}_name", this.attackType));
			}
		}
		public string championSpecialAttackTypeName {
			get {
				return AppLocalization.instance.Get (string.Format ("{0}_name", this.special_AttackType));
			}
		}
		/// <summary>
		/// The description, the attack description and both synergy texts are keyed as id plus a
		/// fixed suffix. Changing id therefore changes all of their keys at once.
		/// </summary>
		public string description{
			get{
				return AppLocalization.instance.Get (id + "_description");
			}
		}
		public string attackDescription{
			get{
				return AppLocalization.instance.Get (id + "_attackDescription");
			}
		}
		public string heroSynergy{
			get{
				return AppLocalization.instance.Get (id + "_synergy");
			}
		}
		public string planetSynergy{
			get{
				return AppLocalization.instance.Get (id + "_planet_synergy");
			}
		}
		/// <summary>
		/// Caches for the attack-sound properties below. Each stays null until its id resolves to a
		/// value.
		/// </summary>
		private AttackSoundDM _onStartNormAlattackSoundDM;
		private AttackSoundDM _onStartSpecialattackSoundDM;
		private AttackSoundDM _onFireNormAlattackSoundDM;
		private AttackSoundDM _onHitNormalattackSoundDM;
		private AttackSoundDM _onFireSpecialAttackSoundDM;
		/// <summary>
		/// Built once, on the first get, from championRarityIds in array order. An id with no entry
		/// in ClientDataModel.current.championRaritiesDM is logged and skipped, so the list can be
		/// shorter than the array: ids [a, b, c] with b absent give two models, for a and c. Later
		/// changes to championRarityIds, including a later Read, do not rebuild it.
		/// </summary>
		public List<ChampionRarityDM> championRaritiesDM {
			get {
				// The cache test is on null, not on emptiness, so an empty result is kept and not
				// rebuilt.
				if (_championRaritiesDM == null) {
					_championRaritiesDM = new List<ChampionRarityDM> ();
					foreach (var id in championRarityIds) {
						// A null result is the only case treated as missing here.
						var dm = ClientDataModel.current.championRaritiesDM.TryGetValue (id);
						if (dm == null) {
							Log.Error ("Missing ChampionRarityDM of id '{0}'", id);
							continue;
						}
						_championRaritiesDM.Add (dm);
					}
				}
				return _championRaritiesDM;
			}
		}

		/// <summary>
		/// Returns id unchanged; no separate interactor key is stored.
		/// </summary>
		public string interacterId {
			get { return id; }
		}

		/// <summary>
		/// Credits a kill to this champion's id. When no MiniGameManager instance exists, the call
		/// returns at once and the kill is dropped.
		/// </summary>
		public void AddKill(string enemyId, bool isSpawn){
			if (MiniGameManager.instance == null) {
				return;
			}
			MiniGameManager.instance.AddHeroKill (id, enemyId, isSpawn);
		}
		/// <summary>
		/// Resolves onStartNormal_attackSoundId through ClientDataModel.current.attackSoundsDM on
		/// the first get. A null id yields null, and because the cache test is on null, the check
		/// runs again on every get until a value is stored. Once a value is cached it stays, even
		/// if the id is changed later.
		/// </summary>
		public AttackSoundDM onStartNormalAttackSoundDM{
			get {
				if(_onStartNormAlattackSoundDM == null){
					_onStartNormAlattackSoundDM = onStartNormal_attackSoundId == null?null:ClientDataModel.current.attackSoundsDM[onStartNormal_attackSoundId];
				}
				return _onStartNormAlattackSoundDM;
			}
		}
		/// <summary>
		/// Same lazy pattern as onStartNormalAttackSoundDM, for the special-attack start sound.
		/// </summary>
		public AttackSoundDM onStartSpecialattackSoundDM{
			get {
				if(_onStartSpecialattackSoundDM == null){
					_onStartSpecialattackSoundDM = onStartSpecial_attackSoundId == null?null:ClientDataModel.current.attackSoundsDM[onStartSpecial_attackSoundId];
				}
				return _onStartSpecialattackSoundDM;
			}
		}

		/// <summary>
		/// Same lazy pattern, for the normal-attack fire sound.
		/// </summary>
		public AttackSoundDM onFireNormalAttackSoundDM{
			get {
				if(_onFireNormAlattackSoundDM == null){
					_onFireNormAlattackSoundDM = onFireNormal_attackSoundId == null?null:ClientDataModel.current.attackSoundsDM[onFireNormal_attackSoundId];
				}
				return _onFireNormAlattackSoundDM;
			}
		}

		/// <summary>
		/// Same lazy pattern, for the normal-attack hit sound.
		/// </summary>
		public AttackSoundDM onHitNormalattackSoundDM{
			get {
				if(_onHitNormalattackSoundDM == null){
					_onHitNormalattackSoundDM = onHitNormal_attackSoundId == null?null:ClientDataModel.current.attackSoundsDM[onHitNormal_attackSoundId];
				}
				return _onHitNormalattackSoundDM;
			}
		}

		/// <summary>
		/// Same lazy pattern, for the special-attack fire sound.
		/// </summary>
		public AttackSoundDM onFireSpecialAttackSoundDM{
			get {
				if(_onFireSpecialAttackSoundDM == null){
					_onFireSpecialAttackSoundDM = onFireSpecial_attackSoundId == null?null:ClientDataModel.current.attackSoundsDM[onFireSpecial_attackSoundId];
				}
				return _onFireSpecialAttackSoundDM;
			}
		}
		/// <summary>
		/// The key is built from badge_currencyId, not from id, so champions that share a badge
		/// currency share this text. Currency "X" gives the key "X_howToGet_Description".
		/// </summary>
		public string badgesHowToGetDescription {
			get {
				return AppLocalization.instance.Get (string.Format ("{0}_howToGet_Description", badge_currencyId));
			}
		}
		/// <summary>
		/// Emits the struct as Thrift fields in ascending ID order. Required fields are written
		/// unconditionally. Optional ones are guarded by __isset and, for strings, also by a null
		/// check. The stream ends with WriteFieldStop, which is what tells Read that no fields
		/// follow.
		/// </summary>
		public void Write (TProtocol oprot)
		{
			TStruct struc = new TStruct ("ChampionDM");
			oprot.WriteStructBegin (struc);
			// One TField instance is reused for every field; only the name, type and ID set just
			// before each WriteFieldBegin matter.
			TField field = new TField ();
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin (field);
			oprot.WriteString (id);
			oprot.WriteFieldEnd ();
			field.Name = "forceSide";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin (field);
			// Enums travel as their underlying int. Read casts the int back without a range check,
			// so an undefined number becomes an undefined enum value.
			oprot.WriteI32 ((int)forceSide);
			oprot.WriteFieldEnd ();
			field.Name = "armor";
			field.Type = TType.Double;
			field.ID = 3;
			oprot.WriteFieldBegin (field);
			// Float fields are widened to double on the wire and narrowed back in Read. Widening
			// is exact, so a value such as 0.1f survives the round trip unchanged.
			oprot.WriteDouble (armor);
			oprot.WriteFieldEnd ();
			field.Name = "dodge";
			field.Type = TType.Double;
			field.ID = 4;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (dodge);
			oprot.WriteFieldEnd ();
			field.Name = "shield";
			field.Type = TType.I32;
			field.ID = 5;
			oprot.WriteFieldBegin (field);
			// Int fields go out as I32 with no conversion.
			oprot.WriteI32 (shield);
			oprot.WriteFieldEnd ();
			field.Name = "attackSpeed";
			field.Type = TType.Double;
			field.ID = 6;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (attackSpeed);
			oprot.WriteFieldEnd ();
			field.Name = "criticalChance";
			field.Type = TType.Double;
			field.ID = 7;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (criticalChance);
			oprot.WriteFieldEnd ();
			field.Name = "criticalDamage";
			field.Type = TType.I32;
			field.ID = 8;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 (criticalDamage);
			oprot.WriteFieldEnd ();
			field.Name = "hpRegenerationRate";
			field.Type = TType.Double;
			field.ID = 9;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (hpRegenerationRate);
			oprot.WriteFieldEnd ();
			field.Name = "energyRegenerationRate";
			field.Type = TType.Double;
			field.ID = 10;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (energyRegenerationRate);
			oprot.WriteFieldEnd ();
			field.Name = "movementSpeed";
			field.Type = TType.Double;
			field.ID = 11;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (movementSpeed);
			oprot.WriteFieldEnd ();
			field.Name = "respawnTime";
			field.Type = TType.I32;
			field.ID = 12;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 (respawnTime);
			oprot.WriteFieldEnd ();
			field.Name = "detectionRange";
			field.Type = TType.Double;
			field.ID = 13;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (detectionRange);
			oprot.WriteFieldEnd ();
			field.Name = "entityRadius";
			field.Type = TType.Double;
			field.ID = 14;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (entityRadius);
			oprot.WriteFieldEnd ();
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 15;
			oprot.WriteFieldBegin (field);
			oprot.WriteString (assetName);
			oprot.WriteFieldEnd ();
			field.Name = "bundleId";
			field.Type = TType.I32;
			field.ID = 16;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 (bundleId);
			oprot.WriteFieldEnd ();
			field.Name = "attackType";
			field.Type = TType.I32;
			field.ID = 17;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 ((int)attackType);
			oprot.WriteFieldEnd ();
			// useAutoAttack is written once its setter has run at least once, even if the value
			// set was false. An untouched field is left out entirely.
			if ((__isset.useAutoAttack)) {
				field.Name = "useAutoAttack";
				field.Type = TType.Bool;
				field.ID = 18;
				oprot.WriteFieldBegin (field);
				oprot.WriteBool (useAutoAttack);
				oprot.WriteFieldEnd ();
			}
			field.Name = "special_AttackType";
			field.Type = TType.I32;
			field.ID = 19;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 ((int)special_AttackType);
			oprot.WriteFieldEnd ();
			field.Name = "normalAttackBulletSpeed";
			field.Type = TType.Double;
			field.ID = 20;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (normalAttackBulletSpeed);
			oprot.WriteFieldEnd ();
			field.Name = "specialAttackBulletSpeed";
			field.Type = TType.Double;
			field.ID = 21;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (specialAttackBulletSpeed);
			oprot.WriteFieldEnd ();
			field.Name = "accuracy";
			field.Type = TType.Double;
			field.ID = 22;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (accuracy);
			oprot.WriteFieldEnd ();
			field.Name = "shieldPenetration";
			field.Type = TType.Double;
			field.ID = 23;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (shieldPenetration);
			oprot.WriteFieldEnd ();
			field.Name = "armorPenetration";
			field.Type = TType.Double;
			field.ID = 24;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (armorPenetration);
			oprot.WriteFieldEnd ();
			// IDs jump from 24 to 26. No field 25 is written, and Read's default case skips an
			// incoming field 25.
			field.Name = "portraitAssetName";
			field.Type = TType.String;
			field.ID = 26;
			oprot.WriteFieldBegin (field);
			oprot.WriteString (portraitAssetName);
			oprot.WriteFieldEnd ();
			field.Name = "metaGameAsset";
			field.Type = TType.String;
			field.ID = 27;
			oprot.WriteFieldBegin (field);
			oprot.WriteString (metaGameAsset);
			oprot.WriteFieldEnd ();
			field.Name = "croppedMetaGameAsset";
			field.Type = TType.String;
			field.ID = 28;
			oprot.WriteFieldBegin (field);
			oprot.WriteString (croppedMetaGameAsset);
			oprot.WriteFieldEnd ();
			field.Name = "metaGameBundleId";
			field.Type = TType.I32;
			field.ID = 29;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 (metaGameBundleId);
			oprot.WriteFieldEnd ();
			field.Name = "faction";
			field.Type = TType.I32;
			field.ID = 30;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 ((int)faction);
			oprot.WriteFieldEnd ();
			// String optionals need both a raised flag and a non-null value. Assigning null
			// through the setter raises the flag, but the field is still left out.
			if ((onStartNormal_attackSoundId != null && __isset.onStartNormal_attackSoundId)) {
				field.Name = "onStartNormal_attackSoundId";
				field.Type = TType.String;
				field.ID = 31;
				oprot.WriteFieldBegin (field);
				oprot.WriteString (onStartNormal_attackSoundId);
				oprot.WriteFieldEnd ();
			}
			if ((onStartSpecial_attackSoundId != null && __isset.onStartSpecial_attackSoundId)) {
				field.Name = "onStartSpecial_attackSoundId";
				field.Type = TType.String;
				field.ID = 32;
				oprot.WriteFieldBegin (field);
				oprot.WriteString (onStartSpecial_attackSoundId);
				oprot.WriteFieldEnd ();
			}
			if ((onFireNormal_attackSoundId != null && __isset.onFireNormal_attackSoundId)) {
				field.Name = "onFireNormal_attackSoundId";
				field.Type = TType.String;
				field.ID = 33;
				oprot.WriteFieldBegin (field);
				oprot.WriteString (onFireNormal_attackSoundId);
				oprot.WriteFieldEnd ();
			}
			if ((onFireSpecial_attackSoundId != null && __isset.onFireSpecial_attackSoundId)) {
				field.Name = "onFireSpecial_attackSoundId";
				field.Type = TType.String;
				field.ID = 34;
				oprot.WriteFieldBegin (field);
				oprot.WriteString (onFireSpecial_attackSoundId);
				oprot.WriteFieldEnd ();
			}
			if ((onHitNormal_attackSoundId != null && __isset.onHitNormal_attackSoundId)) {
				field.Name = "onHitNormal_attackSoundId";
				field.Type = TType.String;
				field.ID = 35;
				oprot.WriteFieldBegin (field);
				oprot.WriteString (onHitNormal_attackSoundId);
				oprot.WriteFieldEnd ();
			}
			if ((onHitSpecial_attackSoundId != null && __isset.onHitSpecial_attackSoundId)) {
				field.Name = "onHitSpecial_attackSoundId";
				field.Type = TType.String;
				field.ID = 36;
				oprot.WriteFieldBegin (field);
				oprot.WriteString (onHitSpecial_attackSoundId);
				oprot.WriteFieldEnd ();
			}
			if ((theaterAssetName != null && __isset.theaterAssetName)) {
				field.Name = "theaterAssetName";
				field.Type = TType.String;
				field.ID = 37;
				oprot.WriteFieldBegin (field);
				oprot.WriteString (theaterAssetName);
				oprot.WriteFieldEnd ();
			}
			// Int optionals are guarded by the flag alone. A theaterBundleId explicitly set to 0
			// is written as 0, while one that was never set is omitted.
			if ((__isset.theaterBundleId)) {
				field.Name = "theaterBundleId";
				field.Type = TType.I32;
				field.ID = 38;
				oprot.WriteFieldBegin (field);
				oprot.WriteI32 (theaterBundleId);
				oprot.WriteFieldEnd ();
			}
			// championRarityIds is a required list. Its Length is read before anything is written,
			// so a null array throws here rather than being written as an empty list.
			field.Name = "championRarityIds";
			field.Type = TType.List;
			field.ID = 39;
			oprot.WriteFieldBegin (field);
			// The list header carries the element type and the count. Each id then follows as a
			// string, in array order.
			oprot.WriteListBegin (new TList (TType.String, championRarityIds.Length));
			foreach (string _iter0 in championRarityIds)
			{
				oprot.WriteString (_iter0);
			}
			oprot.WriteListEnd ();
			oprot.WriteFieldEnd ();
			field.Name = "championClass";
			field.Type = TType.I32;
			field.ID = 40;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 ((int)championClass);
			oprot.WriteFieldEnd ();
			field.Name = "baseLuck";
			field.Type = TType.Double;
			field.ID = 41;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (baseLuck);
			oprot.WriteFieldEnd ();
			field.Name = "duplicateConversionBadges";
			field.Type = TType.I32;
			field.ID = 42;
			oprot.WriteFieldBegin (field);
			oprot.WriteI32 (duplicateConversionBadges);
			oprot.WriteFieldEnd ();
			field.Name = "badge_currencyId";
			field.Type = TType.String;
			field.ID = 43;
			oprot.WriteFieldBegin (field);
			oprot.WriteString (badge_currencyId);
			oprot.WriteFieldEnd ();
			field.Name = "starting_championRarityId";
			field.Type = TType.String;
			field.ID = 44;
			oprot.WriteFieldBegin (field);
			oprot.WriteString (starting_championRarityId);
			oprot.WriteFieldEnd ();
			field.Name = "scrapBonusPercentage";
			field.Type = TType.Double;
			field.ID = 45;
			oprot.WriteFieldBegin (field);
			oprot.WriteDouble (scrapBonusPercentage);
			oprot.WriteFieldEnd ();
			// Same flag-only guard as theaterBundleId. Read restores the flag by assigning through
			// the property.
			if ((__isset.attackerSlots)) {
				field.Name = "attackerSlots";
				field.Type = TType.I32;
				field.ID = 46;
				oprot.WriteFieldBegin (field);
				oprot.WriteI32 (attackerSlots);
				oprot.WriteFieldEnd ();
			}
			// The enum goes out as an int, as with the required enums, but only when its flag is
			// raised.
			if ((__isset.affinity_TowerClass)) {
				field.Name = "affinity_TowerClass";
				field.Type = TType.I32;
				field.ID = 47;
				oprot.WriteFieldBegin (field);
				oprot.WriteI32 ((int)affinity_TowerClass);
				oprot.WriteFieldEnd ();
			}
			// On the receiving side, this stop marker is the only thing that ends Read's loop
			// normally.
			oprot.WriteFieldStop ();
			oprot.WriteStructEnd ();
		}
		/// <summary>
		/// Holds one flag per optional field. A flag becomes true once the matching property setter
		/// runs, whether from Read or from other code, and nothing in this class sets a flag back
		/// to false.
		/// </summary>
		[Serializable]
		public struct Isset {
			public bool useAutoAttack;
			public bool onStartNormal_attackSoundId;
			public bool onStartSpecial_attackSoundId;
			public bool onFireNormal_attackSoundId;
			public bool onFireSpecial_attackSoundId;
			public bool onHitNormal_attackSoundId;
			public bool onHitSpecial_attackSoundId;
			public bool theaterAssetName;
			public bool theaterBundleId;
			public bool attackerSlots;
			public bool affinity_TowerClass;
		}

		/// <summary>
		/// The new modifier marks this as hiding a same-named base member. Access through a
		/// base-typed reference reaches that member instead of these flags.
		/// </summary>
		public new Isset __isset;

		/// <summary>
		/// Backing fields for the optional properties. Writing them directly skips the __isset
		/// flag, and Write would then leave the value out.
		/// </summary>
		private bool _useAutoAttack;
		private string _onStartNormal_attackSoundId;
		private string _onStartSpecial_attackSoundId;
		private string _onFireNormal_attackSoundId;
		private string _onFireSpecial_attackSoundId;
		private string _onHitNormal_attackSoundId;
		private string _onHitSpecial_attackSoundId;
		private string _theaterAssetName;
		private int _theaterBundleId;
		private int _attackerSlots;
		private TowerClass _affinity_TowerClass;

		/// <summary>
		/// Required fields are public and carry no flag, so Write always emits them with their
		/// current or default values.
		/// </summary>
		public ForceSide forceSide;
		public float armor;
		public float dodge;
		public int shield;
		public float attackSpeed;
		public float criticalChance;
		public int criticalDamage;
		public float hpRegenerationRate;
		public float energyRegenerationRate;
		public float movementSpeed;
		public int respawnTime;
		public float detectionRange;
		public float entityRadius;
		public AttackType attackType;
		public AttackType special_AttackType;
		public float normalAttackBulletSpeed;
		public float specialAttackBulletSpeed;
		public float accuracy;
		public float shieldPenetration;
		public float armorPenetration;
		public string portraitAssetName;
		public string metaGameAsset;
		public string croppedMetaGameAsset;
		public int metaGameBundleId;
		public Faction faction;
		/// <summary>
		/// Must be non-null before Write is called. Its order sets the order of championRaritiesDM.
		/// </summary>
		public string[] championRarityIds;
		public ChampionClass championClass;
		public float baseLuck;
		public int duplicateConversionBadges;
		public string badge_currencyId;
		public string starting_championRarityId;
		public float scrapBonusPercentage;

		/// <summary>
		/// Leaves every field at its default and every __isset flag false. championRarityIds stays
		/// null until Read or other code fills it.
		/// </summary>
		public ChampionDM () : base()
        {
		}

		/// <summary>
		/// Sets only the required fields. Optional ones, such as useAutoAttack and the sound ids,
		/// stay unflagged, so Write leaves them out until their properties are assigned. The array
		/// is stored by reference, not copied.
		/// </summary>
		public ChampionDM (string id, ForceSide forceSide, float armor, float dodge, int shield, float attackSpeed, float criticalChance, int criticalDamage, float hpRegenerationRate, float energyRegenerationRate, float movementSpeed, int respawnTime, float detectionRange, float entityRadius, string assetName, int bundleId, AttackType attackType, AttackType special_AttackType, float normalAttackBulletSpeed, float specialAttackBulletSpeed, float accuracy, float shieldPenetration, float armorPenetration, string portraitAssetName, string metaGameAsset, string croppedMetaGameAsset, int metaGameBundleId, Faction faction, string[] championRarityIds, ChampionClass championClass, float baseLuck, int duplicateConversionBadges, string badge_currencyId, string starting_championRarityId, float scrapBonusPercentage) : this() {
			this.id = id;
			this.forceSide = forceSide;
			this.armor = armor;
			this.dodge = dodge;
			this.shield = shield;
			this.attackSpeed = attackSpeed;
			this.criticalChance = criticalChance;
			this.criticalDamage = criticalDamage;
			this.hpRegenerationRate = hpRegenerationRate;
			this.energyRegenerationRate = energyRegenerationRate;
			this.movementSpeed = movementSpeed;
			this.respawnTime = respawnTime;
			this.detectionRange = detectionRange;
			this.entityRadius = entityRadius;
			this.assetName = assetName;
			this.bundleId = bundleId;
			this.attackType = attackType;
			this.special_AttackType = special_AttackType;
			this.normalAttackBulletSpeed = normalAttackBulletSpeed;
			this.specialAttackBulletSpeed = specialAttackBulletSpeed;
			this.accuracy = accuracy;
			this.shieldPenetration = shieldPenetration;
			this.armorPenetration = armorPenetration;
			this.portraitAssetName = portraitAssetName;
			this.metaGameAsset = metaGameAsset;
			this.croppedMetaGameAsset = croppedMetaGameAsset;
			this.metaGameBundleId = metaGameBundleId;
			this.faction = faction;
			this.championRarityIds = championRarityIds;
			this.championClass = championClass;
			this.baseLuck = baseLuck;
			this.duplicateConversionBadges = duplicateConversionBadges;
			this.badge_currencyId = badge_currencyId;
			this.starting_championRarityId = starting_championRarityId;
			this.scrapBonusPercentage = scrapBonusPercentage;
		}

		/// <summary>
		/// The setter raises the flag before storing the value, so any assignment, even of the
		/// default false, makes Write include the field.
		/// </summary>
		public bool useAutoAttack
		{
			get
			{
				return _useAutoAttack;
			}
			set
			{
				__isset.useAutoAttack = true;
				this._useAutoAttack = value;
			}
		}

		/// <summary>
		/// Setting this raises its flag, but onStartNormalAttackSoundDM keeps any sound it has
		/// already cached.
		/// </summary>
		public string onStartNormal_attackSoundId
		{
			get
			{
				return _onStartNormal_attackSoundId;
			}
			set
			{
				__isset.onStartNormal_attackSoundId = true;
				this._onStartNormal_attackSoundId = value;
			}
		}

		public string onStartSpecial_attackSoundId
		{
			get
			{
				return _onStartSpecial_attackSoundId;
			}
			set
			{
				__isset.onStartSpecial_attackSoundId = true;
				this._onStartSpecial_attackSoundId = value;
			}
		}

		public string onFireNormal_attackSoundId
		{
			get
			{
				return _onFireNormal_attackSoundId;
			}
			set
			{
				__isset.onFireNormal_attackSoundId = true;
				this._onFireNormal_attackSoundId = value;
			}
		}

		public string onFireSpecial_attackSoundId
		{
			get
			{
				return _onFireSpecial_attackSoundId;
			}
			set
			{
				__isset.onFireSpecial_attackSoundId = true;
				this._onFireSpecial_attackSoundId = value;
			}
		}

		public string onHitNormal_attackSoundId
		{
			get
			{
				return _onHitNormal_attackSoundId;
			}
			set
			{
				__isset.onHitNormal_attackSoundId = true;
				this._onHitNormal_attackSoundId = value;
			}
		}

		public string onHitSpecial_attackSoundId
		{
			get
			{
				return _onHitSpecial_attackSoundId;
			}
			set
			{
				__isset.onHitSpecial_attackSoundId = true;
				this._onHitSpecial_attackSoundId = value;
			}
		}

		/// <summary>
		/// theaterAssetName and theaterBundleId are independent optionals. Setting one does not
		/// flag the other, so Write can emit either one alone.
		/// </summary>
		public string theaterAssetName
		{
			get
			{
				return _theaterAssetName;
			}
			set
			{
				__isset.theaterAssetName = true;
				this._theaterAssetName = value;
			}
		}

		public int theaterBundleId
		{
			get
			{
				return _theaterBundleId;
			}
			set
			{
				__isset.theaterBundleId = true;
				this._theaterBundleId = value;
			}
		}

		public int attackerSlots
		{
			get
			{
				return _attackerSlots;
			}
			set
			{
				__isset.attackerSlots = true;
				this._attackerSlots = value;
			}
		}

		public TowerClass affinity_TowerClass
		{
			get
			{
				return _affinity_TowerClass;
			}
			set
			{
				__isset.affinity_TowerClass = true;
				this._affinity_TowerClass = value;
			}
		}

		/// <summary>
		/// Reads fields in whatever order they arrive and dispatches on field ID. Each case stores
		/// the value only when the wire type matches the expected one. Otherwise, and for unknown
		/// IDs, TProtocolUtil.Skip consumes the value so the stream stays aligned for the next
		/// field header. Fields absent from the input keep whatever the object held before, so
		/// reading into a fresh instance leaves them at their defaults.
		/// </summary>
		public void Read (TProtocol iprot)
		{
			TField field;
			iprot.ReadStructBegin ();
			while (true)
			{
				field = iprot.ReadFieldBegin ();
				// Apart from an exception thrown by the protocol, this break is the loop's only
				// exit.
				if (field.Type == TType.Stop) { 
					break;
				}
				switch (field.ID)
				{
				case 1:
					// A type mismatch is not treated as an error: the value is skipped and id
					// keeps its previous content.
					if (field.Type == TType.String) {
						id = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32) {
						forceSide = (ForceSide)iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.Double) {
						// Narrowing to float rounds to the nearest float, so a full-precision
						// double 0.1 becomes 0.1f.
						armor = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Double) {
						dodge = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32) {
						shield = iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Double) {
						attackSpeed = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.Double) {
						criticalChance = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.I32) {
						criticalDamage = iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.Double) {
						hpRegenerationRate = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.Double) {
						energyRegenerationRate = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.Double) {
						movementSpeed = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.I32) {
						respawnTime = iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.Double) {
						detectionRange = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 14:
					if (field.Type == TType.Double) {
						entityRadius = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 15:
					if (field.Type == TType.String) {
						assetName = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 16:
					if (field.Type == TType.I32) {
						bundleId = iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 17:
					if (field.Type == TType.I32) {
						attackType = (AttackType)iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 18:
					if (field.Type == TType.Bool) {
						// Assigning through the property, not the backing field, raises
						// __isset.useAutoAttack, so a later Write re-emits the value.
						useAutoAttack = iprot.ReadBool ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 19:
					if (field.Type == TType.I32) {
						special_AttackType = (AttackType)iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 20:
					if (field.Type == TType.Double) {
						normalAttackBulletSpeed = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 21:
					if (field.Type == TType.Double) {
						specialAttackBulletSpeed = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 22:
					if (field.Type == TType.Double) {
						accuracy = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 23:
					if (field.Type == TType.Double) {
						shieldPenetration = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 24:
					if (field.Type == TType.Double) {
						armorPenetration = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 26:
					if (field.Type == TType.String) {
						portraitAssetName = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 27:
					if (field.Type == TType.String) {
						metaGameAsset = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 28:
					if (field.Type == TType.String) {
						croppedMetaGameAsset = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 29:
					if (field.Type == TType.I32) {
						metaGameBundleId = iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 30:
					if (field.Type == TType.I32) {
						faction = (Faction)iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 31:
					if (field.Type == TType.String) {
						// Each optional string is also assigned through its property, which flags
						// it. This holds even when the stored string is empty.
						onStartNormal_attackSoundId = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 32:
					if (field.Type == TType.String) {
						onStartSpecial_attackSoundId = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 33:
					if (field.Type == TType.String) {
						onFireNormal_attackSoundId = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 34:
					if (field.Type == TType.String) {
						onFireSpecial_attackSoundId = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 35:
					if (field.Type == TType.String) {
						onHitNormal_attackSoundId = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 36:
					if (field.Type == TType.String) {
						onHitSpecial_attackSoundId = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 37:
					if (field.Type == TType.String) {
						theaterAssetName = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 38:
					if (field.Type == TType.I32) {
						theaterBundleId = iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 39:
					if (field.Type == TType.List) {
						{
							TList _list0 = iprot.ReadListBegin ();
							// A new array sized from the header count replaces the old one. A
							// count of 3 reads exactly 3 strings into slots 0 to 2. A
							// championRaritiesDM list that was already built still reflects the
							// old ids.
							championRarityIds = new string[_list0.Count];
							for (int _i1 = 0; _i1 < _list0.Count; ++_i1)
							{
								string _elem2;
								_elem2 = iprot.ReadString ();
								championRarityIds [_i1] = _elem2;
							}
							iprot.ReadListEnd ();
						}
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 40:
					if (field.Type == TType.I32) {
						championClass = (ChampionClass)iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 41:
					if (field.Type == TType.Double) {
						baseLuck = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 42:
					if (field.Type == TType.I32) {
						duplicateConversionBadges = iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 43:
					if (field.Type == TType.String) {
						badge_currencyId = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 44:
					if (field.Type == TType.String) {
						starting_championRarityId = iprot.ReadString ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 45:
					if (field.Type == TType.Double) {
						scrapBonusPercentage = (float)iprot.ReadDouble ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 46:
					if (field.Type == TType.I32) {
						attackerSlots = iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				case 47:
					if (field.Type == TType.I32) {
						affinity_TowerClass = (TowerClass)iprot.ReadI32 ();
					} else { 
						TProtocolUtil.Skip (iprot, field.Type);
					}
					break;
				// Unknown IDs are skipped by their wire type, so input that carries fields this
				// class does not define still parses.
				default: 
					TProtocolUtil.Skip (iprot, field.Type);
					break;
				}
				// Closes every field, whether it was stored or skipped.
				iprot.ReadFieldEnd ();
			}
			iprot.ReadStructEnd ();
        }
	}
