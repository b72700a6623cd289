/// <summary>
/// Holds one daily store offer record. Read and Write move it to and from a Thrift protocol, and
/// offer listings read it through the base* properties and the localized text lookups. Optional
/// members sit behind properties whose setters raise matching flags in __isset. Write uses those
/// flags to decide which optional fields to emit, while id, sortIndex, assetName, bundleId,
/// cooldownTime, currencyId, amount and offerCategory are written every time. The base* properties
/// swap in the event asset and bundle while SWTDEventManager reports an active event, and name,
/// description and localNotification build localization keys from id.
/// </summary>
[System.Serializable]
public class DailyStoreOfferDM : AssetDM, Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase, ILocalizedName, BaseOfferDM
{
  /// <summary>
  /// Backing field for rewardSetId. Assigning a backing field like this directly skips the __isset
  /// flag, so Write would then leave out the matching optional field.
  /// </summary>
  private string _rewardSetId;
  /// <summary>
  /// Public fields like this one have no isset flag and are always serialized, so a default of 0 is
  /// written as 0 rather than left out.
  /// </summary>
  public int sortIndex;
  public int cooldownTime;
  public string currencyId;
  public int amount;
  public OfferCategory offerCategory;
  private string _regular_GachaId;
  private string _guaranteed_GachaId;
  private string _eventAssetName;
  private int _eventBundleId;
  private string _guaranteedGachaAssetName;
  private int _guaranteedGachaBundleId;
  private ForceSide _forceSide;
  /// <summary>
  /// One flag per optional member, all false on a new instance; the property setters turn them on
  /// and Write checks them. Flags are never cleared here, so setting a member to null or 0
  /// afterwards still marks it as present.
  /// </summary>
  public DailyStoreOfferDM.Isset __isset;

  public DailyStoreOfferDM()
  {
  }

  /// <summary>
  /// Sets only the always-written fields and leaves every optional member unset, so Write on a
  /// fresh instance emits exactly fields 1 and 5 to 11.
  /// </summary>
  public DailyStoreOfferDM(string id, int sortIndex, string assetName, int bundleId, int cooldownTime, string currencyId, int amount, OfferCategory offerCategory)
    : this()
  {
    this.id = id;
    this.sortIndex = sortIndex;
    this.assetName = assetName;
    this.bundleId = bundleId;
    this.cooldownTime = cooldownTime;
    this.currencyId = currencyId;
    this.amount = amount;
    this.offerCategory = offerCategory;
  }

  public string name
  {
    get
    {
      // The key is id plus a suffix, so an id of "offer_a" looks up "offer_a_name". Description
      // and localNotification follow the same pattern with their own suffixes, and each access
      // does a fresh lookup.
      return BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(this.id + "_name");
    }
  }

  public string description
  {
    get
    {
      return BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(this.id + "_description");
    }
  }

  public string localNotification
  {
    get
    {
      return BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(this.id + "_localNotification");
    }
  }

  public string baseId
  {
    get
    {
      return this.id;
    }
  }

  public int baseSortIndex
  {
    get
    {
      return this.sortIndex;
    }
  }

  public ForceSide baseForceSide
  {
    get
    {
      // Reads through the forceSide property, so it yields the enum's default value when field 16
      // was never read or set.
      return this.forceSide;
    }
  }

  public OfferCategory baseCategory
  {
    get
    {
      return this.offerCategory;
    }
  }

  public bool hasExpired
  {
    get
    {
      // Fixed at false whatever the fields hold, so a daily offer reports no expiry of its own.
      return false;
    }
  }

  public string baseAssetName
  {
    get
    {
      // The event asset is used only when both conditions hold. For example, with an event active
      // and eventAssetName equal to "", assetName is returned even if eventBundleId was set. The
      // manager is queried on each access, so the result follows its current state.
      if (BridaFen.Common.Singleton.Singleton<SWTDEventManager>.instance.IsAnyEventActive() && !string.IsNullOrEmpty(this.eventAssetName))
        return this.eventAssetName;
      else
        return this.assetName;
    }
  }

  /// <summary>
  /// Selects eventBundleId under the same condition as baseAssetName, so asset and bundle match.
  /// </summary>
  public int baseBundleId
  {
    get
    {
      if (BridaFen.Common.Singleton.Singleton<SWTDEventManager>.instance.IsAnyEventActive() && !string.IsNullOrEmpty(this.eventAssetName))
        return this.eventBundleId;
      else
        return this.bundleId;
    }
  }

  public int GetPriceFromCurrency(string currencyId)
  {
    return 0;
  }

  public string rewardSetId
  {
    get
    {
      return this._rewardSetId;
    }
    set
    {
      // The flag is raised regardless of the value, so assigning null still marks the field
      // present; Write drops a null string anyway because it also checks for null.
      this.__isset.rewardSetId = true;
      this._rewardSetId = value;
    }
  }

  public string regular_GachaId
  {
    get
    {
      return this._regular_GachaId;
    }
    set
    {
      this.__isset.regular_GachaId = true;
      this._regular_GachaId = value;
    }
  }

  public string guaranteed_GachaId
  {
    get
    {
      return this._guaranteed_GachaId;
    }
    set
    {
      this.__isset.guaranteed_GachaId = true;
      this._guaranteed_GachaId = value;
    }
  }

  public string eventAssetName
  {
    get
    {
      return this._eventAssetName;
    }
    set
    {
      this.__isset.eventAssetName = true;
      this._eventAssetName = value;
    }
  }

  public int eventBundleId
  {
    get
    {
      return this._eventBundleId;
    }
    set
    {
      this.__isset.eventBundleId = true;
      // For int fields the flag alone gates Write. Explicitly assigning 0 causes field 13 to be
      // written as 0, while never assigning it leaves field 13 out.
      this._eventBundleId = value;
    }
  }

  public string guaranteedGachaAssetName
  {
    get
    {
      return this._guaranteedGachaAssetName;
    }
    set
    {
      this.__isset.guaranteedGachaAssetName = true;
      this._guaranteedGachaAssetName = value;
    }
  }

  public int guaranteedGachaBundleId
  {
    get
    {
      return this._guaranteedGachaBundleId;
    }
    set
    {
      this.__isset.guaranteedGachaBundleId = true;
      this._guaranteedGachaBundleId = value;
    }
  }

  public ForceSide forceSide
  {
    get
    {
      return this._forceSide;
    }
    set
    {
      this.__isset.forceSide = true;
      this._forceSide = value;
    }
  }

  /// <summary>
  /// Fills this instance from a Thrift struct, taking fields in whatever order they arrive. Each
  /// field ID maps to one member and one expected wire type. A mismatched type or an unknown ID is
  /// skipped with TProtocolUtil.Skip, so extra or retyped fields do not abort the read. Members
  /// whose fields are absent keep their current values. Optional members are set through their
  /// properties so their __isset flags match what was read.
  /// </summary>
  public void Read(Thrift.Protocol.TProtocol iprot)
  {
    iprot.ReadStructBegin();
    while (true)
    {
      Thrift.Protocol.TField tfield = iprot.ReadFieldBegin();
      // A Stop field marks the end of the struct and carries no ID to dispatch on, so the loop
      // exits before the switch.
      if (tfield.Type == Thrift.Protocol.TType.Stop)
        break;
      switch (tfield.ID)
      {
        case 1:
          // The wire type is checked before reading, because reading a value with the wrong type
          // would desynchronize the stream; unexpected types are skipped instead.
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.id = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 2:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            // Assigned through the property rather than _rewardSetId, so the isset flag is raised
            // and a later Write emits the field again.
            this.rewardSetId = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 3:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.regular_GachaId = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 4:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.guaranteed_GachaId = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 5:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.sortIndex = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 6:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.assetName = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 7:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.bundleId = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 8:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.cooldownTime = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 9:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.currencyId = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 10:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.amount = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 11:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            // The cast accepts any int, including values with no named OfferCategory member; no
            // range check is made here.
            this.offerCategory = (OfferCategory) iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 12:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.eventAssetName = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 13:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.eventBundleId = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 14:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.guaranteedGachaAssetName = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 15:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.guaranteedGachaBundleId = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 16:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.forceSide = (ForceSide) iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        default:
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
      }
      // ReadFieldEnd runs after every field, including skipped ones, to keep the protocol's
      // per-field bookkeeping in step.
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  /// <summary>
  /// Writes the struct with fields in ascending ID order, reusing one TField object whose name,
  /// type and ID are overwritten before each WriteFieldBegin. Field IDs and types must match those
  /// in Read, since the reader dispatches on ID and skips on a type mismatch.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot)
  {
    Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("DailyStoreOfferDM");
    oprot.WriteStructBegin(structure);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    field.Name = "id";
    field.Type = Thrift.Protocol.TType.String;
    field.ID = (short) 1;
    oprot.WriteFieldBegin(field);
    // id is written with no null check or flag, unlike the optional strings below.
    oprot.WriteString(this.id);
    oprot.WriteFieldEnd();
    // Optional strings need both a non-null value and a raised flag. For example, setting
    // rewardSetId = null leaves the flag true, but field 2 is still omitted.
    if (this.rewardSetId != null && this.__isset.rewardSetId)
    {
      field.Name = "rewardSetId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = (short) 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.rewardSetId);
      oprot.WriteFieldEnd();
    }
    if (this.regular_GachaId != null && this.__isset.regular_GachaId)
    {
      field.Name = "regular_GachaId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = (short) 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.regular_GachaId);
      oprot.WriteFieldEnd();
    }
    if (this.guaranteed_GachaId != null && this.__isset.guaranteed_GachaId)
    {
      field.Name = "guaranteed_GachaId";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = (short) 4;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.guaranteed_GachaId);
      oprot.WriteFieldEnd();
    }
    field.Name = "sortIndex";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 5;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.sortIndex);
    oprot.WriteFieldEnd();
    field.Name = "assetName";
    field.Type = Thrift.Protocol.TType.String;
    field.ID = (short) 6;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.assetName);
    oprot.WriteFieldEnd();
    field.Name = "bundleId";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 7;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.bundleId);
    oprot.WriteFieldEnd();
    field.Name = "cooldownTime";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 8;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.cooldownTime);
    oprot.WriteFieldEnd();
    field.Name = "currencyId";
    field.Type = Thrift.Protocol.TType.String;
    field.ID = (short) 9;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.currencyId);
    oprot.WriteFieldEnd();
    field.Name = "amount";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 10;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.amount);
    oprot.WriteFieldEnd();
    field.Name = "offerCategory";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 11;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int) this.offerCategory);
    oprot.WriteFieldEnd();
    if (this.eventAssetName != null && this.__isset.eventAssetName)
    {
      field.Name = "eventAssetName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = (short) 12;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.eventAssetName);
      oprot.WriteFieldEnd();
    }
    // Int and enum optionals check only the flag, since they cannot be null.
    if (this.__isset.eventBundleId)
    {
      field.Name = "eventBundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = (short) 13;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(this.eventBundleId);
      oprot.WriteFieldEnd();
    }
    if (this.guaranteedGachaAssetName != null && this.__isset.guaranteedGachaAssetName)
    {
      field.Name = "guaranteedGachaAssetName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = (short) 14;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.guaranteedGachaAssetName);
      oprot.WriteFieldEnd();
    }
    if (this.__isset.guaranteedGachaBundleId)
    {
      field.Name = "guaranteedGachaBundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = (short) 15;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(this.guaranteedGachaBundleId);
      oprot.WriteFieldEnd();
    }
    if (this.__isset.forceSide)
    {
      field.Name = "forceSide";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = (short) 16;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int) this.forceSide);
      oprot.WriteFieldEnd();
    }
    // Ends the field list so the reading side's loop finds its Stop marker.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  [System.Serializable]
  public struct Isset
  {
    public bool rewardSetId;
    public bool regular_GachaId;
    public bool guaranteed_GachaId;
    public bool eventAssetName;
    public bool eventBundleId;
    public bool guaranteedGachaAssetName;
    public bool guaranteedGachaBundleId;
    public bool forceSide;
  }
}
