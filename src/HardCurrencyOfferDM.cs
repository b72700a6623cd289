/// <summary>
/// Holds one hard-currency offer record that Read and Write move to and from a Thrift protocol and
/// that offer listings consume through the base* properties. Optional members are set through
/// properties that raise __isset flags, and Write uses those flags to pick which of fields 2 and 6
/// to 10 to emit; id, assetName, bundleId and sortIndex are always written. Category and force side
/// are fixed constants rather than data. Expiry is judged from endTimeTs against the server clock,
/// and an active event swaps in the event asset and bundle.
/// </summary>
[System.Serializable]
public class HardCurrencyOfferDM : AssetDM, Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase, ILocalizedName, BaseOfferDM
{
  /// <summary>
  /// itemData and endTimeTs are not touched by Read or Write, so other code must fill them after
  /// deserialization. endTime, field 2, is the only expiry value on the wire.
  /// </summary>
  public LCD.Bank.VCBundle itemData;
  public long endTimeTs;
  public int sortIndex;
  private string _endTime;
  private bool _sale;
  private int _saleOldQuantity;
  private bool _bonus;
  private string _eventAssetName;
  private int _eventBundleId;
  public HardCurrencyOfferDM.Isset __isset;

  public HardCurrencyOfferDM()
  {
  }

  /// <summary>
  /// Leaves every optional member unset, so Write emits only fields 1, 3, 4 and 5.
  /// </summary>
  public HardCurrencyOfferDM(string id, string assetName, int bundleId, int sortIndex)
    : this()
  {
    this.id = id;
    this.assetName = assetName;
    this.bundleId = bundleId;
    this.sortIndex = sortIndex;
  }

  public string name
  {
    get
    {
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

  public string bonustext
  {
    get
    {
      // Uses the suffix _bonus, so an id of "offer_a" looks up "offer_a_bonus".
      return BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(this.id + "_bonus");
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
      // Constant regardless of data, and baseCategory below is likewise fixed, so no field read by
      // Read affects either value.
      return ForceSide.NONE;
    }
  }

  public OfferCategory baseCategory
  {
    get
    {
      return OfferCategory.HARD_CURRENCY;
    }
  }

  public bool hasExpired
  {
    get
    {
      // A zero or negative endTimeTs means the offer never expires. Otherwise the comparison is
      // strict: with endTimeTs 1000, a ServerTs of 1001 gives true and a ServerTs of 1000 gives
      // false.
      if (this.endTimeTs > 0L)
        return this.endTimeTs < TimeUtility.ServerTs;
      else
        return false;
    }
  }

  public string baseAssetName
  {
    get
    {
      // Checked on every access, so the chosen asset follows the event manager's current state. An
      // active event with an empty eventAssetName still yields assetName.
      if (BridaFen.Common.Singleton.Singleton<SWTDEventManager>.instance.IsAnyEventActive() && !string.IsNullOrEmpty(this.eventAssetName))
        return this.eventAssetName;
      else
        return this.assetName;
    }
  }

  /// <summary>
  /// eventBundleId is used only during an active event and when eventAssetName is non-empty.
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

  public string endTime
  {
    get
    {
      return this._endTime;
    }
    set
    {
      // Raising the flag makes Write emit endTime again, but only if the value is also non-null.
      this.__isset.endTime = true;
      this._endTime = value;
    }
  }

  public bool sale
  {
    get
    {
      return this._sale;
    }
    set
    {
      // For bool and int members the flag alone gates Write, so explicitly assigning false keeps
      // field 6 in the output as false.
      this.__isset.sale = true;
      this._sale = value;
    }
  }

  public int saleOldQuantity
  {
    get
    {
      return this._saleOldQuantity;
    }
    set
    {
      this.__isset.saleOldQuantity = true;
      this._saleOldQuantity = value;
    }
  }

  public bool bonus
  {
    get
    {
      return this._bonus;
    }
    set
    {
      this.__isset.bonus = true;
      this._bonus = value;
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
      this._eventBundleId = value;
    }
  }

  /// <summary>
  /// Uses the same dispatch as the daily offer but with this class's own ID map: here assetName is
  /// field 3 and bundleId is field 4, so field IDs cannot be shared between the offer structs.
  /// Mismatched types and unknown IDs are skipped, and absent fields leave members unchanged.
  /// </summary>
  public void Read(Thrift.Protocol.TProtocol iprot)
  {
    iprot.ReadStructBegin();
    while (true)
    {
      Thrift.Protocol.TField tfield = iprot.ReadFieldBegin();
      if (tfield.Type == Thrift.Protocol.TType.Stop)
        break;
      switch (tfield.ID)
      {
        case 1:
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
            this.endTime = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 3:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.assetName = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 4:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.bundleId = iprot.ReadI32();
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
          if (tfield.Type == Thrift.Protocol.TType.Bool)
          {
            // Set through the property so the sale flag is raised and Write keeps the field.
            this.sale = iprot.ReadBool();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 7:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.saleOldQuantity = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 8:
          if (tfield.Type == Thrift.Protocol.TType.Bool)
          {
            this.bonus = iprot.ReadBool();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 9:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.eventAssetName = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 10:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.eventBundleId = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        default:
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
      }
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  /// <summary>
  /// Emits fields in ascending ID order with one reused TField. Optional strings need a non-null
  /// value and a raised flag, while bool and int optionals need only the flag.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot)
  {
    Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("HardCurrencyOfferDM");
    oprot.WriteStructBegin(structure);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    field.Name = "id";
    field.Type = Thrift.Protocol.TType.String;
    field.ID = (short) 1;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.id);
    oprot.WriteFieldEnd();
    if (this.endTime != null && this.__isset.endTime)
    {
      field.Name = "endTime";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = (short) 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.endTime);
      oprot.WriteFieldEnd();
    }
    field.Name = "assetName";
    field.Type = Thrift.Protocol.TType.String;
    field.ID = (short) 3;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.assetName);
    oprot.WriteFieldEnd();
    field.Name = "bundleId";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 4;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.bundleId);
    oprot.WriteFieldEnd();
    field.Name = "sortIndex";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 5;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.sortIndex);
    oprot.WriteFieldEnd();
    if (this.__isset.sale)
    {
      field.Name = "sale";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = (short) 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(this.sale);
      oprot.WriteFieldEnd();
    }
    if (this.__isset.saleOldQuantity)
    {
      field.Name = "saleOldQuantity";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = (short) 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(this.saleOldQuantity);
      oprot.WriteFieldEnd();
    }
    if (this.__isset.bonus)
    {
      field.Name = "bonus";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = (short) 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(this.bonus);
      oprot.WriteFieldEnd();
    }
    if (this.eventAssetName != null && this.__isset.eventAssetName)
    {
      field.Name = "eventAssetName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = (short) 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.eventAssetName);
      oprot.WriteFieldEnd();
    }
    if (this.__isset.eventBundleId)
    {
      field.Name = "eventBundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = (short) 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(this.eventBundleId);
      oprot.WriteFieldEnd();
    }
    // Ends the field list with the Stop marker that Read waits for.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  [System.Serializable]
  public struct Isset
  {
    public bool endTime;
    public bool sale;
    public bool saleOldQuantity;
    public bool bonus;
    public bool eventAssetName;
    public bool eventBundleId;
  }
}
