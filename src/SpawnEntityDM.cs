/*
 * Holds the combat stats, per-faction asset bundle references and optional sound and skill ids of
 * a spawnable entity, and moves them to and from a Thrift protocol stream. Read and Write use the
 * same numeric field id for each member. Read takes whatever ids arrive and skips the rest. Write
 * emits fixed members on every call, and optional ones only when their flag in __isset is true.
 * Property setters are what raise those flags, so Read assigns optional members through them.
 * Sound ids are resolved lazily into AttackSoundDM objects from ClientDataModel.current and
 * cached.
 */
using System;
using BridaFen.Common.Singleton;
using Dbg = Thrift.Protocol.TProtocolException;
using Str = Thrift.Protocol.TStruct;
using Fld = Thrift.Protocol.TField;
using Tp = Thrift.Protocol.TType;
using Pt = Thrift.Protocol.TProtocol;
using Util = Thrift.Protocol.TProtocolUtil;

/// <summary>
/// Public fields are the fixed Thrift members, which Write always emits. Private backing fields
/// behind properties are the optional members, whose presence __isset tracks.
/// </summary>
[Serializable]
public class SpawnEntityDM : AssetDM, Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase, ILocalizedName
{
  public EntityType entityType;
  /// <summary>
  /// Integer stats carried as Thrift I32 fields 2 to 5; Write emits them on every call, even while
  /// they still hold 0.
  /// </summary>
  public int minBaseHP;
  public int minDamage;
  public int maxBaseHP;
  public int maxDamage;
  /// <summary>
  /// Float stats travel as Thrift doubles: Read narrows them with a float cast and Write widens
  /// them back, so any precision beyond float is lost once a value has been read.
  /// </summary>
  public float armor;
  public float dodge;
  public int shield;
  public float attackSpeed;
  public float criticalChance;
  public int criticalDamage;
  public float hpRegenerationRate;
  public float movementSpeed;
  /// <summary>
  /// Caches for the lazily resolved sound objects; each stays null until its getter meets a
  /// non-null id.
  /// </summary>
  private AttackSoundDM _onStartNormAlattackSoundDM;
  private AttackSoundDM _onStartSpecialattackSoundDM;
  private AttackSoundDM _onFireNormAlattackSoundDM;
  private AttackSoundDM _onHitNormalattackSoundDM;
  private AttackSoundDM _onFireSpecialAttackSoundDM;
  /// <summary>
  /// Backing fields of the optional members. Assign them only through their properties: a direct
  /// store leaves the matching __isset flag false, and Write then drops the value.
  /// </summary>
  private bool _appearsFromBehind;
  private string _skillId;
  private string _normalAttackSfx;
  private string _onStartNormal_attackSoundId;
  private string _onStartSpecial_attackSoundId;
  private string _onFireNormal_attackSoundId;
  private string _onFireSpecial_attackSoundId;
  private string _onHitNormal_attackSoundId;
  private SpawnRelocationType _spawnRelocationType;
  /// <summary>
  /// Enum stats go over the wire as their int value, and Read casts any I32 back without checking
  /// that it names a defined member.
  /// </summary>
  public AttackType attackType;
  public float entityRadius;
  public float detectionRange;
  public AttackType special_AttackType;
  public float normalAttackBulletSpeed;
  public float specialAttackBulletSpeed;
  public float shieldPenetration;
  public float armorPenetration;
  /// <summary>
  /// Per-faction bundle id and asset name pairs that GetAssetInfo picks from; Write sends all eight
  /// every time, as ids 28 to 35.
  /// </summary>
  public int republicBundleId;
  public string republicAssetName;
  public int separatistsBundleId;
  public string separatistsAssetName;
  public int rebelsBundleId;
  public string rebelsAssetName;
  public int empireBundleId;
  public string empireAssetName;
  /// <summary>
  /// Sent last, as Thrift double id 42.
  /// </summary>
  public float accuracy;
  /// <summary>
  /// Presence flags for the optional members. As a struct it starts with every flag false, and the
  /// property setters only ever set flags, never clear them.
  /// </summary>
  public SpawnEntityDM.Isset __isset;

  /// <summary>
  /// Leaves every field at its default and every __isset flag false, which is the state Read starts
  /// from when filling an instance.
  /// </summary>
  public SpawnEntityDM()
  {
  }

  /// <summary>
  /// Sets the id and every fixed field. The optional members are not touched, so their flags stay
  /// false and Write omits them until their properties are assigned.
  /// </summary>
  public SpawnEntityDM(string id, int minBaseHP, int minDamage, int maxBaseHP, int maxDamage, float armor, float dodge, int shield, float attackSpeed, float criticalChance, int criticalDamage, float hpRegenerationRate, float movementSpeed, AttackType attackType, float entityRadius, float detectionRange, AttackType special_AttackType, float normalAttackBulletSpeed, float specialAttackBulletSpeed, float shieldPenetration, float armorPenetration, int republicBundleId, string republicAssetName, int separatistsBundleId, string separatistsAssetName, int rebelsBundleId, string rebelsAssetName, int empireBundleId, string empireAssetName, float accuracy)
    : this()
  {
    this.id = id;
    this.minBaseHP = minBaseHP;
    this.minDamage = minDamage;
    this.maxBaseHP = maxBaseHP;
    this.maxDamage = maxDamage;
    this.armor = armor;
    this.dodge = dodge;
    this.shield = shield;
    this.attackSpeed = attackSpeed;
    this.criticalChance = criticalChance;
    this.criticalDamage = criticalDamage;
    this.hpRegenerationRate = hpRegenerationRate;
    this.movementSpeed = movementSpeed;
    this.attackType = attackType;
    this.entityRadius = entityRadius;
    this.detectionRange = detectionRange;
    this.special_AttackType = special_AttackType;
    this.normalAttackBulletSpeed = normalAttackBulletSpeed;
    this.specialAttackBulletSpeed = specialAttackBulletSpeed;
    this.shieldPenetration = shieldPenetration;
    this.armorPenetration = armorPenetration;
    this.republicBundleId = republicBundleId;
    this.republicAssetName = republicAssetName;
    this.separatistsBundleId = separatistsBundleId;
    this.separatistsAssetName = separatistsAssetName;
    this.rebelsBundleId = rebelsBundleId;
    this.rebelsAssetName = rebelsAssetName;
    this.empireBundleId = empireBundleId;
    this.empireAssetName = empireAssetName;
    this.accuracy = accuracy;
  }

  /// <summary>
  /// The key is the id plus "_name", so id "probe" looks up "probe_name". The lookup runs on every
  /// access; nothing is cached here.
  /// </summary>
  public string name
  {
    get
    {
      return Singleton<AppLocalization>.instance.Get(this.id + "_name");
    }
  }

  /// <summary>
  /// Same scheme with the "_description" suffix, fetched on each access.
  /// </summary>
  public string description
  {
    get
    {
      return Singleton<AppLocalization>.instance.Get(this.id + "_description");
    }
  }

  /// <summary>
  /// Builds a new AssetBundleInfo on each call from the field pair for the given faction; for
  /// example Faction.REBELS copies rebelsAssetName and rebelsBundleId.
  /// </summary>
  public AssetBundleInfo GetAssetInfo(Faction faction)
  {
    AssetBundleInfo bundleInfo = new AssetBundleInfo();
    switch (faction)
    {
      case Faction.EMPIRE:
        bundleInfo.assetName = this.empireAssetName;
        bundleInfo.bundleId = this.empireBundleId;
        break;
      case Faction.REBELS:
        bundleInfo.assetName = this.rebelsAssetName;
        bundleInfo.bundleId = this.rebelsBundleId;
        break;
      case Faction.REPUBLIC:
        bundleInfo.assetName = this.republicAssetName;
        bundleInfo.bundleId = this.republicBundleId;
        break;
      case Faction.SEPARATISTS:
        bundleInfo.assetName = this.separatistsAssetName;
        bundleInfo.bundleId = this.separatistsBundleId;
        break;
      // Any other faction value is logged. The returned object then carries no bundle data from
      // this entity, only what its constructor set.
      default:
        Log.Error("Unknown faction! faction: " + faction.ToString());
        break;
    }
    return bundleInfo;
  }

  /// <summary>
  /// Looks the id up in ClientDataModel.current.attackSoundsDM on first use and caches the result.
  /// A null id yields null and is tried again on every later call. A sound once resolved is kept
  /// even if the id changes afterwards.
  /// </summary>
  public AttackSoundDM onStartNormalAttackSoundDM
  {
    get
    {
      if (_onStartNormAlattackSoundDM == null)
      {
        // ClientDataModel.current is dereferenced only for a non-null id, so an entity without
        // this sound never touches the shared model.
        _onStartNormAlattackSoundDM = this.onStartNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[this.onStartNormal_attackSoundId];
      }
      return _onStartNormAlattackSoundDM;
    }
  }

  /// <summary>
  /// Same resolve-and-cache pattern as onStartNormalAttackSoundDM, keyed by
  /// onStartSpecial_attackSoundId.
  /// </summary>
  public AttackSoundDM onStartSpecialattackSoundDM
  {
    get
    {
      if (_onStartSpecialattackSoundDM == null)
      {
        _onStartSpecialattackSoundDM = this.onStartSpecial_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[this.onStartSpecial_attackSoundId];
      }
      return _onStartSpecialattackSoundDM;
    }
  }

  /// <summary>
  /// Same resolve-and-cache pattern, keyed by onFireNormal_attackSoundId.
  /// </summary>
  public AttackSoundDM onFireNormalAttackSoundDM
  {
    get
    {
      if (_onFireNormAlattackSoundDM == null)
      {
        _onFireNormAlattackSoundDM = this.onFireNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[this.onFireNormal_attackSoundId];
      }
      return _onFireNormAlattackSoundDM;
    }
  }

  /// <summary>
  /// Same resolve-and-cache pattern, keyed by onHitNormal_attackSoundId.
  /// </summary>
  public AttackSoundDM onHitNormalattackSoundDM
  {
    get
    {
      if (_onHitNormalattackSoundDM == null)
      {
        _onHitNormalattackSoundDM = this.onHitNormal_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[this.onHitNormal_attackSoundId];
      }
      return _onHitNormalattackSoundDM;
    }
  }

  /// <summary>
  /// Same resolve-and-cache pattern, keyed by onFireSpecial_attackSoundId.
  /// </summary>
  public AttackSoundDM onFireSpecialAttackSoundDM
  {
    get
    {
      if (_onFireSpecialAttackSoundDM == null)
      {
        _onFireSpecialAttackSoundDM = this.onFireSpecial_attackSoundId == null ? null : ClientDataModel.current.attackSoundsDM[this.onFireSpecial_attackSoundId];
      }
      return _onFireSpecialAttackSoundDM;
    }
  }

  /// <summary>
  /// Optional boolean: Write includes it whenever the flag is set, even when the value is false, so
  /// "false" and "absent" differ on the wire.
  /// </summary>
  public bool appearsFromBehind
  {
    get
    {
      return this._appearsFromBehind;
    }
    set
    {
      this.__isset.appearsFromBehind = true;
      this._appearsFromBehind = value;
    }
  }

  /// <summary>
  /// Setting null still raises the flag, but Write also checks for null, so a null skillId is left
  /// out of the stream.
  /// </summary>
  public string skillId
  {
    get
    {
      return this._skillId;
    }
    set
    {
      this.__isset.skillId = true;
      this._skillId = value;
    }
  }

  public string normalAttackSfx
  {
    get
    {
      return this._normalAttackSfx;
    }
    set
    {
      this.__isset.normalAttackSfx = true;
      this._normalAttackSfx = value;
    }
  }

  /// <summary>
  /// Setting this id does not clear the cached AttackSoundDM, so a sound already resolved through
  /// onStartNormalAttackSoundDM stays the old one.
  /// </summary>
  public string onStartNormal_attackSoundId
  {
    get
    {
      return this._onStartNormal_attackSoundId;
    }
    set
    {
      this.__isset.onStartNormal_attackSoundId = true;
      this._onStartNormal_attackSoundId = value;
    }
  }

  public string onStartSpecial_attackSoundId
  {
    get
    {
      return this._onStartSpecial_attackSoundId;
    }
    set
    {
      this.__isset.onStartSpecial_attackSoundId = true;
      this._onStartSpecial_attackSoundId = value;
    }
  }

  public string onFireNormal_attackSoundId
  {
    get
    {
      return this._onFireNormal_attackSoundId;
    }
    set
    {
      this.__isset.onFireNormal_attackSoundId = true;
      this._onFireNormal_attackSoundId = value;
    }
  }

  public string onFireSpecial_attackSoundId
  {
    get
    {
      return this._onFireSpecial_attackSoundId;
    }
    set
    {
      this.__isset.onFireSpecial_attackSoundId = true;
      this._onFireSpecial_attackSoundId = value;
    }
  }

  public string onHitNormal_attackSoundId
  {
    get
    {
      return this._onHitNormal_attackSoundId;
    }
    set
    {
      this.__isset.onHitNormal_attackSoundId = true;
      this._onHitNormal_attackSoundId = value;
    }
  }

  /// <summary>
  /// Optional enum: written as I32 id 41 only when its flag is set, and then whatever its value.
  /// </summary>
  public SpawnRelocationType spawnRelocationType
  {
    get
    {
      return this._spawnRelocationType;
    }
    set
    {
      this.__isset.spawnRelocationType = true;
      this._spawnRelocationType = value;
    }
  }

  /// <summary>
  /// Fills this object from a Thrift struct. It reads field headers until a Stop marker, dispatches
  /// on the numeric id and then ends the struct. Members absent from the stream keep their current
  /// values, because nothing is reset first.
  /// </summary>
  public void Read(Pt iprot)
  {
    iprot.ReadStructBegin();
    while (true)
    {
      Fld field = iprot.ReadFieldBegin();
      // Stop is the only way out of the loop, so the stream must close the struct with a stop
      // field, as Write does.
      if (field.Type == Tp.Stop)
        break;
      // Each case accepts its field only with the expected wire type. A field with another type is
      // skipped, so the member keeps its old value and the read goes on.
      switch (field.ID)
      {
        case 1:
          if (field.Type == Tp.String)
            this.id = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 2:
          if (field.Type == Tp.I32)
            this.minBaseHP = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 3:
          if (field.Type == Tp.I32)
            this.minDamage = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 4:
          if (field.Type == Tp.I32)
            this.maxBaseHP = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 5:
          if (field.Type == Tp.I32)
            this.maxDamage = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 6:
          if (field.Type == Tp.Double)
            this.armor = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 7:
          if (field.Type == Tp.Double)
            this.dodge = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 8:
          if (field.Type == Tp.I32)
            this.shield = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 9:
          if (field.Type == Tp.Double)
            this.attackSpeed = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 10:
          if (field.Type == Tp.Double)
            this.criticalChance = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 11:
          if (field.Type == Tp.I32)
            this.criticalDamage = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 12:
          if (field.Type == Tp.Double)
            this.hpRegenerationRate = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        // Id 13 has no case, so such a field falls to the default branch and is skipped; ids 23
        // and 27 are handled the same way.
        case 14:
          if (field.Type == Tp.Double)
            this.movementSpeed = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 15:
          // Assigned through the property so that its __isset flag is raised and Write sends the
          // value back out.
          if (field.Type == Tp.Bool)
            this.appearsFromBehind = iprot.ReadBool();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 16:
          if (field.Type == Tp.String)
            this.skillId = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 17:
          // Any int is cast to AttackType, whether or not it matches a defined member.
          if (field.Type == Tp.I32)
            this.attackType = (AttackType) iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 18:
          if (field.Type == Tp.Double)
            this.entityRadius = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 19:
          if (field.Type == Tp.Double)
            this.detectionRange = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 20:
          if (field.Type == Tp.I32)
            this.special_AttackType = (AttackType) iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 21:
          if (field.Type == Tp.Double)
            this.normalAttackBulletSpeed = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 22:
          if (field.Type == Tp.Double)
            this.specialAttackBulletSpeed = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 24:
          if (field.Type == Tp.Double)
            this.shieldPenetration = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 25:
          if (field.Type == Tp.Double)
            this.armorPenetration = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 26:
          if (field.Type == Tp.String)
            this.normalAttackSfx = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 28:
          if (field.Type == Tp.I32)
            this.republicBundleId = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 29:
          if (field.Type == Tp.String)
            this.republicAssetName = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 30:
          if (field.Type == Tp.I32)
            this.separatistsBundleId = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 31:
          if (field.Type == Tp.String)
            this.separatistsAssetName = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 32:
          if (field.Type == Tp.I32)
            this.rebelsBundleId = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 33:
          if (field.Type == Tp.String)
            this.rebelsAssetName = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 34:
          if (field.Type == Tp.I32)
            this.empireBundleId = iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 35:
          if (field.Type == Tp.String)
            this.empireAssetName = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 36:
          // Going through the property raises the flag, but any AttackSoundDM already cached for
          // this slot is not refreshed.
          if (field.Type == Tp.String)
            this.onStartNormal_attackSoundId = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 37:
          if (field.Type == Tp.String)
            this.onStartSpecial_attackSoundId = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 38:
          if (field.Type == Tp.String)
            this.onFireNormal_attackSoundId = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 39:
          if (field.Type == Tp.String)
            this.onFireSpecial_attackSoundId = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 40:
          if (field.Type == Tp.String)
            this.onHitNormal_attackSoundId = iprot.ReadString();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 41:
          // The cast is unchecked, as with the AttackType fields, and the setter marks the member
          // present.
          if (field.Type == Tp.I32)
            this.spawnRelocationType = (SpawnRelocationType) iprot.ReadI32();
          else
            Util.Skip(iprot, field.Type);
          break;
        case 42:
          if (field.Type == Tp.Double)
            this.accuracy = (float) iprot.ReadDouble();
          else
            Util.Skip(iprot, field.Type);
          break;
        // Unknown ids are skipped whole, nested structs or lists included, so a stream may carry
        // fields this class does not model.
        default:
          Util.Skip(iprot, field.Type);
          break;
      }
      // Every pass that did not hit Stop closes its field here, skipped fields included.
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  /// <summary>
  /// Emits the members in ascending id order inside one struct, reusing a single TField for every
  /// header. Fixed members are always written. Optional ones depend on their __isset flag and, for
  /// strings, also on being non-null.
  /// </summary>
  public void Write(Pt oprot)
  {
    Str struc = new Str("SpawnEntityDM");
    oprot.WriteStructBegin(struc);
    Fld field = new Fld();
    field.Name = "id";
    field.Type = Tp.String;
    field.ID = (short) 1;
    oprot.WriteFieldBegin(field);
    // Fixed string fields such as id go out with no null check; only the optional strings below
    // are guarded.
    oprot.WriteString(this.id);
    oprot.WriteFieldEnd();
    field.Name = "minBaseHP";
    field.Type = Tp.I32;
    field.ID = (short) 2;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.minBaseHP);
    oprot.WriteFieldEnd();
    field.Name = "minDamage";
    field.Type = Tp.I32;
    field.ID = (short) 3;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.minDamage);
    oprot.WriteFieldEnd();
    field.Name = "maxBaseHP";
    field.Type = Tp.I32;
    field.ID = (short) 4;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.maxBaseHP);
    oprot.WriteFieldEnd();
    field.Name = "maxDamage";
    field.Type = Tp.I32;
    field.ID = (short) 5;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.maxDamage);
    oprot.WriteFieldEnd();
    field.Name = "armor";
    field.Type = Tp.Double;
    field.ID = (short) 6;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.armor);
    oprot.WriteFieldEnd();
    field.Name = "dodge";
    field.Type = Tp.Double;
    field.ID = (short) 7;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.dodge);
    oprot.WriteFieldEnd();
    field.Name = "shield";
    field.Type = Tp.I32;
    field.ID = (short) 8;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.shield);
    oprot.WriteFieldEnd();
    field.Name = "attackSpeed";
    field.Type = Tp.Double;
    field.ID = (short) 9;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.attackSpeed);
    oprot.WriteFieldEnd();
    field.Name = "criticalChance";
    field.Type = Tp.Double;
    field.ID = (short) 10;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.criticalChance);
    oprot.WriteFieldEnd();
    field.Name = "criticalDamage";
    field.Type = Tp.I32;
    field.ID = (short) 11;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.criticalDamage);
    oprot.WriteFieldEnd();
    field.Name = "hpRegenerationRate";
    field.Type = Tp.Double;
    field.ID = (short) 12;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.hpRegenerationRate);
    oprot.WriteFieldEnd();
    field.Name = "movementSpeed";
    field.Type = Tp.Double;
    field.ID = (short) 14;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.movementSpeed);
    oprot.WriteFieldEnd();
    // For example, after reading a stream that lacks id 15 the flag is still false, so this block
    // is skipped and the output also lacks id 15.
    if (this.__isset.appearsFromBehind)
    {
      field.Name = "appearsFromBehind";
      field.Type = Tp.Bool;
      field.ID = (short) 15;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(this.appearsFromBehind);
      oprot.WriteFieldEnd();
    }
    // Both checks matter. The flag alone would let a null stored through the property reach
    // WriteString. Non-null alone would emit a value stored straight into the backing field.
    if (this.skillId != null && this.__isset.skillId)
    {
      field.Name = "skillId";
      field.Type = Tp.String;
      field.ID = (short) 16;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.skillId);
      oprot.WriteFieldEnd();
    }
    // Enums are written as their int value, matching the cast that Read applies.
    field.Name = "attackType";
    field.Type = Tp.I32;
    field.ID = (short) 17;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int) this.attackType);
    oprot.WriteFieldEnd();
    field.Name = "entityRadius";
    field.Type = Tp.Double;
    field.ID = (short) 18;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.entityRadius);
    oprot.WriteFieldEnd();
    field.Name = "detectionRange";
    field.Type = Tp.Double;
    field.ID = (short) 19;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.detectionRange);
    oprot.WriteFieldEnd();
    field.Name = "special_AttackType";
    field.Type = Tp.I32;
    field.ID = (short) 20;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int) this.special_AttackType);
    oprot.WriteFieldEnd();
    field.Name = "normalAttackBulletSpeed";
    field.Type = Tp.Double;
    field.ID = (short) 21;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.normalAttackBulletSpeed);
    oprot.WriteFieldEnd();
    field.Name = "specialAttackBulletSpeed";
    field.Type = Tp.Double;
    field.ID = (short) 22;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.specialAttackBulletSpeed);
    oprot.WriteFieldEnd();
    field.Name = "shieldPenetration";
    field.Type = Tp.Double;
    field.ID = (short) 24;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.shieldPenetration);
    oprot.WriteFieldEnd();
    field.Name = "armorPenetration";
    field.Type = Tp.Double;
    field.ID = (short) 25;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.armorPenetration);
    oprot.WriteFieldEnd();
    // Same two-part guard as skillId.
    if (this.normalAttackSfx != null && this.__isset.normalAttackSfx)
    {
      field.Name = "normalAttackSfx";
      field.Type = Tp.String;
      field.ID = (short) 26;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.normalAttackSfx);
      oprot.WriteFieldEnd();
    }
    field.Name = "republicBundleId";
    field.Type = Tp.I32;
    field.ID = (short) 28;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.republicBundleId);
    oprot.WriteFieldEnd();
    field.Name = "republicAssetName";
    field.Type = Tp.String;
    field.ID = (short) 29;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.republicAssetName);
    oprot.WriteFieldEnd();
    field.Name = "separatistsBundleId";
    field.Type = Tp.I32;
    field.ID = (short) 30;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.separatistsBundleId);
    oprot.WriteFieldEnd();
    field.Name = "separatistsAssetName";
    field.Type = Tp.String;
    field.ID = (short) 31;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.separatistsAssetName);
    oprot.WriteFieldEnd();
    field.Name = "rebelsBundleId";
    field.Type = Tp.I32;
    field.ID = (short) 32;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.rebelsBundleId);
    oprot.WriteFieldEnd();
    field.Name = "rebelsAssetName";
    field.Type = Tp.String;
    field.ID = (short) 33;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.rebelsAssetName);
    oprot.WriteFieldEnd();
    field.Name = "empireBundleId";
    field.Type = Tp.I32;
    field.ID = (short) 34;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.empireBundleId);
    oprot.WriteFieldEnd();
    field.Name = "empireAssetName";
    field.Type = Tp.String;
    field.ID = (short) 35;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.empireAssetName);
    oprot.WriteFieldEnd();
    // The five sound ids follow the skillId rule: each is written only when set through its
    // property and non-null.
    if (this.onStartNormal_attackSoundId != null && this.__isset.onStartNormal_attackSoundId)
    {
      field.Name = "onStartNormal_attackSoundId";
      field.Type = Tp.String;
      field.ID = (short) 36;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.onStartNormal_attackSoundId);
      oprot.WriteFieldEnd();
    }
    if (this.onStartSpecial_attackSoundId != null && this.__isset.onStartSpecial_attackSoundId)
    {
      field.Name = "onStartSpecial_attackSoundId";
      field.Type = Tp.String;
      field.ID = (short) 37;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.onStartSpecial_attackSoundId);
      oprot.WriteFieldEnd();
    }
    if (this.onFireNormal_attackSoundId != null && this.__isset.onFireNormal_attackSoundId)
    {
      field.Name = "onFireNormal_attackSoundId";
      field.Type = Tp.String;
      field.ID = (short) 38;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.onFireNormal_attackSoundId);
      oprot.WriteFieldEnd();
    }
    if (this.onFireSpecial_attackSoundId != null && this.__isset.onFireSpecial_attackSoundId)
    {
      field.Name = "onFireSpecial_attackSoundId";
      field.Type = Tp.String;
      field.ID = (short) 39;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.onFireSpecial_attackSoundId);
      oprot.WriteFieldEnd();
    }
    if (this.onHitNormal_attackSoundId != null && this.__isset.onHitNormal_attackSoundId)
    {
      field.Name = "onHitNormal_attackSoundId";
      field.Type = Tp.String;
      field.ID = (short) 40;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.onHitNormal_attackSoundId);
      oprot.WriteFieldEnd();
    }
    // Gated on the flag alone, as with appearsFromBehind, so the enum's default value is sent too
    // once it has been assigned.
    if (this.__isset.spawnRelocationType)
    {
      field.Name = "spawnRelocationType";
      field.Type = Tp.I32;
      field.ID = (short) 41;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int) this.spawnRelocationType);
      oprot.WriteFieldEnd();
    }
    field.Name = "accuracy";
    field.Type = Tp.Double;
    field.ID = (short) 42;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble((double) this.accuracy);
    oprot.WriteFieldEnd();
    // The stop field is what ends the reader's loop; without it the reader would treat whatever
    // bytes follow as further fields.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
  /// <summary>
  /// One flag per optional member, each named after that member. It is a value-type field of the
  /// entity, so it needs no allocation and is never null.
  /// </summary>
  [Serializable]
  public struct Isset
  {
    public bool appearsFromBehind;
    public bool skillId;
    public bool normalAttackSfx;
    public bool onStartNormal_attackSoundId;
    public bool onStartSpecial_attackSoundId;
    public bool onFireNormal_attackSoundId;
    public bool onFireSpecial_attackSoundId;
    public bool onHitNormal_attackSoundId;
    public bool spawnRelocationType;
  }
}
