/*
 * Holds one enemy type's combat stats, rewards and asset references, and converts them to and from
 * a Thrift protocol stream through Read and Write. Text properties build a key from id plus a
 * fixed suffix and look it up in AppLocalization. Five sound properties turn stored sound ids into
 * AttackSoundDM objects from ClientDataModel.current on first use and keep the result. Optional
 * fields are changed through setters that raise a flag in __isset, and Write emits those fields
 * only when their flag is set, while the plain public fields are always written. Read assigns
 * fields by numeric field ID and skips any ID or wire type it does not expect.
 */
using System;
using System.Collections.Generic;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

using BridaFen.Common.Singleton;

using UnityEngine;

/// <summary>
/// Enemy definition that is both a Thrift struct and an interacter. Field IDs in Read and Write
/// must match for a written record to read back into the same fields.
/// </summary>
[Serializable]
public class EnemyDM : AssetDM, Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase, IInteracterDM, ILocalizedName {
  /// <summary>
  /// Backing stores for the optional Thrift fields. Assign them only through their properties,
  /// because Write checks the matching __isset flag, and a value stored straight into one of these
  /// fields is never written.
  /// </summary>
  TowerDamageMultiplier[] _towerDamageMultipliers;
  /// <summary>
  /// Caches for the resolved sound objects, filled lazily by the properties further down. A null
  /// here means the sound has not been resolved yet, or that its id was null at the last access.
  /// </summary>
  AttackSoundDM _onStartNormAlattackSoundDM;
  AttackSoundDM _onStartSpecialattackSoundDM;
  AttackSoundDM _onFireNormAlattackSoundDM;
  AttackSoundDM _onHitNormalattackSoundDM;
  AttackSoundDM _onFireSpecialAttackSoundDM;
  string[] _skillIds;
  bool _useAutoAttack;
  string _normalAttackSfx;
  Size _size;
  string _onStartNormal_attackSoundId;
  string _onStartSpecial_attackSoundId;
  string _onFireNormal_attackSoundId;
  string _onFireSpecial_attackSoundId;
  string _onHitNormal_attackSoundId;
  bool _isVisibleInCollection;
  /// <summary>
  /// Required fields. Write emits every one of these on each call, whatever its value, so a default
  /// of zero or false still goes onto the stream.
  /// </summary>
  public ForceSide forceSide;
  public AttackType attackType;
  public int minBaseHP;
  public int minDamage;
  public int maxBaseHP;
  public int maxDamage;
  /// <summary>
  /// The float stats travel as Thrift doubles. Read narrows with a float cast and Write widens
  /// back, so an incoming 0.1 becomes 0.1f and is written out as about 0.10000000149.
  /// </summary>
  public float armor;
  public int shield;
  public float attackSpeed;
  public float movementSpeed;
  public BehaviourType behaviourType;
  public int defensePointsTaken;
  public float detectionRange;
  public int coinDrop;
  public float entityRadius;
  public float distanceFromGround;
  public AttackType special_AttackType;
  public float normalAttackBulletSpeed;
  public float specialAttackBulletSpeed;
  public float shieldPenetration;
  public float armorPenetration;
  public EnemyType enemyType;
  public int baseXP;
  public int maxXP;
  public float energyCdr;
  public string portraitAssetName;
  public int metaGameBundleId;
  public int enemyCollectionAmount;
  public bool isFlier;
  public float accuracy;
  public float dodge;
  
  /// <summary>
  /// Builds the localization key by appending "_name" to id, so an id "e1" looks up "e1_name". The
  /// text is fetched again on every access and is never stored.
  /// </summary>
  public string name
  {
	  get{return AppLocalization.instance.Get(id + "_name");}
  }
  /// <summary>
  /// Only logs an error with the enemy's id. It records nothing, because an enemy is not expected
  /// to be credited with a kill.
  /// </summary>
  public void AddKill(string enemyId, bool isSpawn) {
    Log.Error("EnemyDM.AddKill: Enemies should not kill other enemies...id: " + id);
  }

  /// <summary>
  /// Uses the asset id as the interacter id, so both identify the same enemy.
  /// </summary>
  public string interacterId {get {return id;}}
  public string shortName
  {
    get{return AppLocalization.instance.Get(id + "_shortName");}
  }
  public string description
  {
    get{return AppLocalization.instance.Get(id + "_description");}
  }
  /// <summary>
  /// Same key scheme as name, with "_description_2" and "_firstAppearance" as the suffixes.
  /// </summary>
  public string description_2 {get {return AppLocalization.instance.Get(id + "_description_2");}}
  public string firstAppearance {get {return AppLocalization.instance.Get(id + "_firstAppearance");}}

  /// <summary>
  /// Resolves the sound on first access through ClientDataModel.current.attackSoundsDM, which must
  /// already be populated by then. Once a non-null object is cached, later changes to
  /// onStartNormal_attackSoundId do not affect it. While the id is null the result stays null and
  /// the check runs again on each access.
  /// </summary>
  public AttackSoundDM onStartNormalAttackSoundDM {
    get {
      if(_onStartNormAlattackSoundDM == null) {
        _onStartNormAlattackSoundDM = onStartNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onStartNormal_attackSoundId];
      }
      return _onStartNormAlattackSoundDM;
    }
  }

  /// <summary>
  /// Same lazy lookup and caching as onStartNormalAttackSoundDM, keyed by
  /// onStartSpecial_attackSoundId.
  /// </summary>
  public AttackSoundDM onStartSpecialattackSoundDM {
    get {
      if(_onStartSpecialattackSoundDM == null) {
        _onStartSpecialattackSoundDM = onStartSpecial_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onStartSpecial_attackSoundId];
      }
      return _onStartSpecialattackSoundDM;
    }
  }

  /// <summary>
  /// Same lazy lookup and caching, keyed by onFireNormal_attackSoundId.
  /// </summary>
  public AttackSoundDM onFireNormalAttackSoundDM {
    get {
      if(_onFireNormAlattackSoundDM == null) {
        _onFireNormAlattackSoundDM = onFireNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onFireNormal_attackSoundId];
      }
      return _onFireNormAlattackSoundDM;
    }
  }

  /// <summary>
  /// Same lazy lookup and caching, keyed by onHitNormal_attackSoundId.
  /// </summary>
  public AttackSoundDM onHitNormalattackSoundDM {
    get{
        if(_onHitNormalattackSoundDM == null) {
          _onHitNormalattackSoundDM = onHitNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onHitNormal_attackSoundId];
        }
        return _onHitNormalattackSoundDM;
      }
  }

  /// <summary>
  /// Same lazy lookup and caching, keyed by onFireSpecial_attackSoundId.
  /// </summary>
  public AttackSoundDM onFireSpecialAttackSoundDM {
    get {
      if(_onFireSpecialAttackSoundDM == null) {
        _onFireSpecialAttackSoundDM = onFireSpecial_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[onFireSpecial_attackSoundId];
      }
      return _onFireSpecialAttackSoundDM;
    }
  }

  #region Default Thrift
  /// <summary>
  /// One flag per optional field. All flags start false, and the setters shown here only ever set
  /// them to true, so a field counts as present from its first assignment onward.
  /// </summary>
  [Serializable]
  public struct Isset {
    public bool skillIds;
    public bool useAutoAttack;
    public bool normalAttackSfx;
    public bool size;
    public bool onStartNormal_attackSoundId;
    public bool onStartSpecial_attackSoundId;
    public bool onFireNormal_attackSoundId;
    public bool onFireSpecial_attackSoundId;
    public bool onHitNormal_attackSoundId;
    public bool isVisibleInCollection;
    public bool towerDamageMultipliers;
    
  }

  /// <summary>
  /// Assigning null still sets the flag. Write also checks for null, so a null array is left out
  /// rather than written.
  /// </summary>
  public string[] skillIds
  {
    get
    {
      return _skillIds;
    }
    set
    {
      // The flag is raised before the value is stored. Read assigns through this setter as well,
      // so any skillIds that arrive on the stream are written back out again.
      __isset.skillIds = true;
      this._skillIds = value;
    }

  }

  /// <summary>
  /// For value types Write checks only the flag. Once this property has been assigned, even a false
  /// value is written; if it was never assigned, the field is omitted.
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

  public string normalAttackSfx {
    get {
      return _normalAttackSfx;
    }
    set {
      __isset.normalAttackSfx = true;
      this._normalAttackSfx = value;
    }
  }

  /// <summary>
  /// Size is written as an I32 and only when its flag is set. A Size that was never assigned is
  /// therefore left out instead of being written as the enum's zero value.
  /// </summary>
  public Size size {
    get {
      return _size;
    }
    set {
      __isset.size = true;
      this._size = value;
    }
  }

  /// <summary>
  /// The five sound ids follow the same rule as skillIds. Write requires both the flag and a
  /// non-null value, and the lazy sound properties above read these values.
  /// </summary>
  public string onStartNormal_attackSoundId {
    get {
      return _onStartNormal_attackSoundId;
    }
    set {
      __isset.onStartNormal_attackSoundId = true;
      this._onStartNormal_attackSoundId = value;
    }
  }

  public string onStartSpecial_attackSoundId {
    get {
      return _onStartSpecial_attackSoundId;
    }
    set {
      __isset.onStartSpecial_attackSoundId = true;
      this._onStartSpecial_attackSoundId = value;
    }
  }

  public string onFireNormal_attackSoundId {
    get {
      return _onFireNormal_attackSoundId;
    }
    set {
      __isset.onFireNormal_attackSoundId = true;
      this._onFireNormal_attackSoundId = value;
    }
  }

  public string onFireSpecial_attackSoundId {
    get {
      return _onFireSpecial_attackSoundId;
    }
    set {
      __isset.onFireSpecial_attackSoundId = true;
      this._onFireSpecial_attackSoundId = value;
    }
  }

  public string onHitNormal_attackSoundId {
    get {
      return _onHitNormal_attackSoundId;
    }
    set {
      __isset.onHitNormal_attackSoundId = true;
      this._onHitNormal_attackSoundId = value;
    }
  }

  /// <summary>
  /// Same flag-only rule as useAutoAttack. Once assigned, a false value is written explicitly.
  /// </summary>
  public bool isVisibleInCollection {
    get {
      return _isVisibleInCollection;
    }
    set {
      __isset.isVisibleInCollection = true;
      this._isVisibleInCollection = value;
    }
  }


  /// <summary>
  /// Each element serializes itself through its own Read and Write. Write requires the array to be
  /// non-null and flagged.
  /// </summary>
  public TowerDamageMultiplier[] towerDamageMultipliers {
    get {
      return _towerDamageMultipliers;
    }

    set {
      __isset.towerDamageMultipliers = true;
      this._towerDamageMultipliers = value;
    }
  }

  /// <summary>
  /// Public flag set that the setters update and Write reads. Replacing it with a new Isset clears
  /// every flag, and Write then omits all the optional fields.
  /// </summary>
  public Isset __isset;

  /// <summary>
  /// Reads fields until the Stop marker, in any order, and assigns only the fields that actually
  /// arrive. Fields absent from the stream keep their current values and flags, so reading into a
  /// used instance merges the new data over the old.
  /// </summary>
  public void Read (TProtocol iprot)
  {
    TField field;
    iprot.ReadStructBegin();
    while (true){
      field = iprot.ReadFieldBegin();
      // A Stop field ends the struct. Write always places one last, which is what lets this loop
      // finish.
      if (field.Type == TType.Stop) { 
        break;
      }
      // IDs with no case, such as 25, 28, 31 to 33 and 46 to 49, fall through to the default
      // branch and are skipped.
      switch (field.ID)
      {
        case 1:
          // The wire type is checked before reading. If the type does not match, the value is
          // skipped so the stream stays aligned, and id keeps its previous value.
          if (field.Type == TType.String) {
            // id, assetName and bundleId are not declared in this class. They are reached through
            // the AssetDM base.
            id = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 2:
          if (field.Type == TType.I32) {
            // The raw I32 is cast to the enum without any range check, so a number with no named
            // ForceSide member is kept as is. The other enum fields are read the same way.
            forceSide = (ForceSide)iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 3:
          if (field.Type == TType.I32) {
            attackType = (AttackType)iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 4:
          if (field.Type == TType.I32) {
            minBaseHP = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 5:
          if (field.Type == TType.I32) {
            minDamage = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 6:
          if (field.Type == TType.I32) {
            maxBaseHP = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 7:
          if (field.Type == TType.I32) {
            maxDamage = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 8:
          if (field.Type == TType.Double) {
            // Narrowing from double to float can lose precision or overflow to infinity for large
            // values.
            armor = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 9:
          if (field.Type == TType.I32) {
            shield = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 10:
          if (field.Type == TType.Double) {
            attackSpeed = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 11:
          if (field.Type == TType.Double) {
            movementSpeed = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 12:
          if (field.Type == TType.I32) {
            behaviourType = (BehaviourType)iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 13:
          if (field.Type == TType.I32) {
            defensePointsTaken = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 14:
          if (field.Type == TType.Double) {
            detectionRange = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 15:
          if (field.Type == TType.List) {
            {
              TList _list0 = iprot.ReadListBegin();
              // The array is sized from the list header and then filled in order. An empty list
              // gives a zero-length array with the flag set, so Write sends back an empty list
              // rather than omitting the field.
              skillIds = new string[_list0.Count];
              for(int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                // The element type in the list header is not checked; every element is read as a
                // string.
                skillIds[_i1] = iprot.ReadString();
              }
              iprot.ReadListEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 16:
          if (field.Type == TType.String) {
            assetName = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 17:
          if (field.Type == TType.I32) {
            coinDrop = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 18:
          if (field.Type == TType.Double) {
            entityRadius = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 19:
          if (field.Type == TType.I32) {
            bundleId = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 20:
          if (field.Type == TType.Double) {
            distanceFromGround = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 21:
          if (field.Type == TType.Bool) {
            // Assigned through the property, so reading this field also sets its __isset flag.
            useAutoAttack = iprot.ReadBool();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 22:
          if (field.Type == TType.I32) {
            special_AttackType = (AttackType)iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 23:
          if (field.Type == TType.Double) {
            normalAttackBulletSpeed = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 24:
          if (field.Type == TType.Double) {
            specialAttackBulletSpeed = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 26:
          if (field.Type == TType.Double) {
            shieldPenetration = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 27:
          if (field.Type == TType.Double) {
            armorPenetration = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 29:
          if (field.Type == TType.I32) {
            enemyType = (EnemyType)iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 30:
          if (field.Type == TType.String) {
            normalAttackSfx = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 34:
          if (field.Type == TType.I32) {
            baseXP = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 35:
          if (field.Type == TType.I32) {
            maxXP = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 36:
          if (field.Type == TType.Double) {
            energyCdr = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 37:
          if (field.Type == TType.String) {
            portraitAssetName = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 38:
          if (field.Type == TType.I32) {
            metaGameBundleId = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 39:
          if (field.Type == TType.I32) {
            // The I32 is cast to Size and assigned through the property, which raises the size
            // flag so Write sends it back.
            size = (Size)iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 40:
          if (field.Type == TType.I32) {
            enemyCollectionAmount = iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 41:
          if (field.Type == TType.String) {
            onStartNormal_attackSoundId = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 42:
          if (field.Type == TType.String) {
            onStartSpecial_attackSoundId = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 43:
          if (field.Type == TType.String) {
            onFireNormal_attackSoundId = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 44:
          if (field.Type == TType.String) {
            onFireSpecial_attackSoundId = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 45:
          if (field.Type == TType.String) {
            onHitNormal_attackSoundId = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 50:
          if (field.Type == TType.Bool) {
            // isFlier is a plain field with no flag, so Write emits it whether or not it was read.
            isFlier = iprot.ReadBool();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 51:
          if (field.Type == TType.Bool) {
            isVisibleInCollection = iprot.ReadBool();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 52:
          if (field.Type == TType.Double) {
            accuracy = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        case 53:
          if (field.Type == TType.Double) {
            dodge = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        	
        case 54:
          if (field.Type == TType.List) {
            {
              TList _list0 = iprot.ReadListBegin();
              // Each element is created fresh and then fills itself from the stream, and the loop
              // reads exactly as many elements as the list header gives.
              towerDamageMultipliers = new TowerDamageMultiplier[_list0.Count];
              for(int _i1 = 0; _i1 < _list0.Count; ++_i1)
              {
                towerDamageMultipliers[_i1] = new TowerDamageMultiplier();
                towerDamageMultipliers[_i1].Read(iprot);
              }
              iprot.ReadListEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot,field.Type);
          }
          break;
        // Unknown IDs are skipped by type, so a newer stream with extra fields still reads without
        // error.
        default: 
          TProtocolUtil.Skip(iprot,field.Type);
          break;
      }
      // Every field, including skipped ones, is closed before the next field header is read.
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  /// <summary>
  /// Writes fields in ascending ID order and reuses one TField, overwriting its Name, Type and ID
  /// each time. Required fields are always written, while optional ones depend on their __isset
  /// flag and, for reference types, on the value being non-null.
  /// </summary>
  public void Write(TProtocol oprot) {
    TStruct struc = new TStruct("EnemyDM");
    oprot.WriteStructBegin(struc);
    TField field = new TField();
    field.Name = "id";
    field.Type = TType.String;
    field.ID = 1;
    oprot.WriteFieldBegin(field);
    // id is written unconditionally, even when it was never assigned.
    oprot.WriteString(id);
    oprot.WriteFieldEnd();
    field.Name = "forceSide";
    field.Type = TType.I32;
    field.ID = 2;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int)forceSide);
    oprot.WriteFieldEnd();
    field.Name = "attackType";
    field.Type = TType.I32;
    field.ID = 3;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int)attackType);
    oprot.WriteFieldEnd();
    field.Name = "minBaseHP";
    field.Type = TType.I32;
    field.ID = 4;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(minBaseHP);
    oprot.WriteFieldEnd();
    field.Name = "minDamage";
    field.Type = TType.I32;
    field.ID = 5;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(minDamage);
    oprot.WriteFieldEnd();
    field.Name = "maxBaseHP";
    field.Type = TType.I32;
    field.ID = 6;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(maxBaseHP);
    oprot.WriteFieldEnd();
    field.Name = "maxDamage";
    field.Type = TType.I32;
    field.ID = 7;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(maxDamage);
    oprot.WriteFieldEnd();
    field.Name = "armor";
    field.Type = TType.Double;
    field.ID = 8;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(armor);
    oprot.WriteFieldEnd();
    field.Name = "shield";
    field.Type = TType.I32;
    field.ID = 9;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(shield);
    oprot.WriteFieldEnd();
    field.Name = "attackSpeed";
    field.Type = TType.Double;
    field.ID = 10;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(attackSpeed);
    oprot.WriteFieldEnd();
    field.Name = "movementSpeed";
    field.Type = TType.Double;
    field.ID = 11;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(movementSpeed);
    oprot.WriteFieldEnd();
    field.Name = "behaviourType";
    field.Type = TType.I32;
    field.ID = 12;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int)behaviourType);
    oprot.WriteFieldEnd();
    field.Name = "defensePointsTaken";
    field.Type = TType.I32;
    field.ID = 13;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(defensePointsTaken);
    oprot.WriteFieldEnd();
    field.Name = "detectionRange";
    field.Type = TType.Double;
    field.ID = 14;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(detectionRange);
    oprot.WriteFieldEnd();
    // Needs both a non-null array and the flag. A null skillIds is omitted even when its flag was
    // raised by assigning null.
    if (skillIds != null && __isset.skillIds) {
      field.Name = "skillIds";
      field.Type = TType.List;
      field.ID = 15;
      oprot.WriteFieldBegin(field);
      // The list header carries the element type and the count taken from the array length, and
      // Read relies on that count to size its array.
      oprot.WriteListBegin(new TList(TType.String, skillIds.Length));
      foreach (string _iter4 in skillIds)
      {
        oprot.WriteString(_iter4);
      }
      oprot.WriteListEnd();
      oprot.WriteFieldEnd();
    }
    field.Name = "assetName";
    field.Type = TType.String;
    field.ID = 16;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(assetName);
    oprot.WriteFieldEnd();
    field.Name = "coinDrop";
    field.Type = TType.I32;
    field.ID = 17;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(coinDrop);
    oprot.WriteFieldEnd();
    field.Name = "entityRadius";
    field.Type = TType.Double;
    field.ID = 18;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(entityRadius);
    oprot.WriteFieldEnd();
    field.Name = "bundleId";
    field.Type = TType.I32;
    field.ID = 19;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(bundleId);
    oprot.WriteFieldEnd();
    field.Name = "distanceFromGround";
    field.Type = TType.Double;
    field.ID = 20;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(distanceFromGround);
    oprot.WriteFieldEnd();
    // Only the flag matters here, so an explicitly set false is written, while a value never
    // assigned is omitted entirely.
    if (__isset.useAutoAttack) {
      field.Name = "useAutoAttack";
      field.Type = TType.Bool;
      field.ID = 21;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(useAutoAttack);
      oprot.WriteFieldEnd();
    }
    field.Name = "special_AttackType";
    field.Type = TType.I32;
    field.ID = 22;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int)special_AttackType);
    oprot.WriteFieldEnd();
    field.Name = "normalAttackBulletSpeed";
    field.Type = TType.Double;
    field.ID = 23;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(normalAttackBulletSpeed);
    oprot.WriteFieldEnd();
    field.Name = "specialAttackBulletSpeed";
    field.Type = TType.Double;
    field.ID = 24;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(specialAttackBulletSpeed);
    oprot.WriteFieldEnd();
    field.Name = "shieldPenetration";
    field.Type = TType.Double;
    field.ID = 26;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(shieldPenetration);
    oprot.WriteFieldEnd();
    field.Name = "armorPenetration";
    field.Type = TType.Double;
    field.ID = 27;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(armorPenetration);
    oprot.WriteFieldEnd();
    field.Name = "enemyType";
    field.Type = TType.I32;
    field.ID = 29;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int)enemyType);
    oprot.WriteFieldEnd();
    // Same rule as skillIds: the value must be non-null and flagged before it is written.
    if (normalAttackSfx != null && __isset.normalAttackSfx) {
      field.Name = "normalAttackSfx";
      field.Type = TType.String;
      field.ID = 30;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(normalAttackSfx);
      oprot.WriteFieldEnd();
    }
    field.Name = "baseXP";
    field.Type = TType.I32;
    field.ID = 34;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(baseXP);
    oprot.WriteFieldEnd();
    field.Name = "maxXP";
    field.Type = TType.I32;
    field.ID = 35;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(maxXP);
    oprot.WriteFieldEnd();
    field.Name = "energyCdr";
    field.Type = TType.Double;
    field.ID = 36;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(energyCdr);
    oprot.WriteFieldEnd();
    field.Name = "portraitAssetName";
    field.Type = TType.String;
    field.ID = 37;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(portraitAssetName);
    oprot.WriteFieldEnd();
    field.Name = "metaGameBundleId";
    field.Type = TType.I32;
    field.ID = 38;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(metaGameBundleId);
    oprot.WriteFieldEnd();
    // Size is written only once it has been assigned, either by Read or through the property
    // setter.
    if (__isset.size) {
      field.Name = "size";
      field.Type = TType.I32;
      field.ID = 39;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)size);
      oprot.WriteFieldEnd();
    }
    field.Name = "enemyCollectionAmount";
    field.Type = TType.I32;
    field.ID = 40;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(enemyCollectionAmount);
    oprot.WriteFieldEnd();
    // The five sound ids are written only when each one is non-null and flagged. This is the same
    // test Read's assignments satisfy whenever a sound id arrives on the stream.
    if(onStartNormal_attackSoundId != null && __isset.onStartNormal_attackSoundId) {
      field.Name = "onStartNormal_attackSoundId";
      field.Type = TType.String;
      field.ID = 41;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(onStartNormal_attackSoundId);
      oprot.WriteFieldEnd();
    }
    if(onStartSpecial_attackSoundId != null && __isset.onStartSpecial_attackSoundId) {
      field.Name = "onStartSpecial_attackSoundId";
      field.Type = TType.String;
      field.ID = 42;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(onStartSpecial_attackSoundId);
      oprot.WriteFieldEnd();
    }
    if(onFireNormal_attackSoundId != null && __isset.onFireNormal_attackSoundId) {
      field.Name = "onFireNormal_attackSoundId";
      field.Type = TType.String;
      field.ID = 43;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(onFireNormal_attackSoundId);
      oprot.WriteFieldEnd();
    }
    if(onFireSpecial_attackSoundId != null && __isset.onFireSpecial_attackSoundId) {
      field.Name = "onFireSpecial_attackSoundId";
      field.Type = TType.String;
      field.ID = 44;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(onFireSpecial_attackSoundId);
      oprot.WriteFieldEnd();
    }
    if(onHitNormal_attackSoundId != null && __isset.onHitNormal_attackSoundId) {
      field.Name = "onHitNormal_attackSoundId";
      field.Type = TType.String;
      field.ID = 45;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(onHitNormal_attackSoundId);
      oprot.WriteFieldEnd();
    }
    // isFlier has no flag and is always written. This differs from useAutoAttack and
    // isVisibleInCollection, which are written only when flagged.
    field.Name = "isFlier";
    field.Type = TType.Bool;
    field.ID = 50;
    oprot.WriteFieldBegin(field);
    oprot.WriteBool(isFlier);
    oprot.WriteFieldEnd();
    if (__isset.isVisibleInCollection) {
      field.Name = "isVisibleInCollection";
      field.Type = TType.Bool;
      field.ID = 51;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(isVisibleInCollection);
      oprot.WriteFieldEnd();
    }
    field.Name = "accuracy";
    field.Type = TType.Double;
    field.ID = 52;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(accuracy);
    oprot.WriteFieldEnd();
    field.Name = "dodge";
    field.Type = TType.Double;
    field.ID = 53;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(dodge);
    oprot.WriteFieldEnd();

    // Each element writes its own struct inside the list, and the header count comes from the
    // array length.
    if (towerDamageMultipliers != null && __isset.towerDamageMultipliers) {

      field.Name = "towerDamageMultipliers";
      field.Type = TType.List;
      field.ID = 54;
      oprot.WriteFieldBegin(field);
      oprot.WriteListBegin(new TList(TType.Struct, towerDamageMultipliers.Length));
      foreach (TowerDamageMultiplier _iter6 in towerDamageMultipliers)
      {
        _iter6.Write(oprot);
      }
      oprot.WriteListEnd();
      oprot.WriteFieldEnd();
    }
    // The Stop marker ends the struct, and Read's loop depends on it to terminate.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  /// <summary>
  /// Leaves every field at its default and every __isset flag false, so until the properties are
  /// assigned, Write emits only the required fields.
  /// </summary>
  public EnemyDM() {
  }

  /// <summary>
  /// Sets only the required fields. The optional fields and their flags stay unset, so Write omits
  /// them until their properties are assigned. The chained this() runs the empty constructor first.
  /// </summary>
  public EnemyDM(
      string id,
      ForceSide forceSide,
      AttackType attackType,
      int minBaseHP,
      int minDamage,
      int maxBaseHP,
      int maxDamage,
      float armor,
      int shield,
      float attackSpeed,
      float movementSpeed,
      BehaviourType behaviourType,
      int defensePointsTaken,
      float detectionRange,
      string assetName,
      int coinDrop,
      float entityRadius,
      int bundleId,
      float distanceFromGround,
      AttackType special_AttackType,
      float normalAttackBulletSpeed,
      float specialAttackBulletSpeed,
      float shieldPenetration,
      float armorPenetration,
      EnemyType enemyType,
      int baseXP,
      int maxXP,
      float energyCdr,
      string portraitAssetName,
      int metaGameBundleId,
      int enemyCollectionAmount,
      bool isFlier,
      float accuracy,
      float dodge) : this()
  {
    // id, assetName and bundleId are stored in members that this class does not declare.
    this.id = id;
    this.forceSide = forceSide;
    this.attackType = attackType;
    this.minBaseHP = minBaseHP;
    this.minDamage = minDamage;
    this.maxBaseHP = maxBaseHP;
    this.maxDamage = maxDamage;
    this.armor = armor;
    this.shield = shield;
    this.attackSpeed = attackSpeed;
    this.movementSpeed = movementSpeed;
    this.behaviourType = behaviourType;
    this.defensePointsTaken = defensePointsTaken;
    this.detectionRange = detectionRange;
    this.assetName = assetName;
    this.coinDrop = coinDrop;
    this.entityRadius = entityRadius;
    this.bundleId = bundleId;
    this.distanceFromGround = distanceFromGround;
    this.special_AttackType = special_AttackType;
    this.normalAttackBulletSpeed = normalAttackBulletSpeed;
    this.specialAttackBulletSpeed = specialAttackBulletSpeed;
    this.shieldPenetration = shieldPenetration;
    this.armorPenetration = armorPenetration;
    this.enemyType = enemyType;
    this.baseXP = baseXP;
    this.maxXP = maxXP;
    this.energyCdr = energyCdr;
    this.portraitAssetName = portraitAssetName;
    this.metaGameBundleId = metaGameBundleId;
    this.enemyCollectionAmount = enemyCollectionAmount;
    this.isFlier = isFlier;
    this.accuracy = accuracy;
    this.dodge = dodge;
  }
  #endregion
}
