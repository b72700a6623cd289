/// <summary>
/// Describes one promotional banner record that Read and Write move to and from a Thrift protocol.
/// id, assetName, bundleId and indexOrder are always written. offerCategory and webViewURL are
/// optional and reach the output only when their property setters have raised the matching __isset
/// flag.
/// </summary>
[System.Serializable]
public class PromoBannerDM : AssetDM, Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
  /// <summary>
  /// Always serialized as field 5 with no flag, so 0 is written as 0.
  /// </summary>
  public int indexOrder;
  private OfferCategory _offerCategory;
  private string _webViewURL;
  public PromoBannerDM.Isset __isset;

  public PromoBannerDM()
  {
  }

  /// <summary>
  /// Leaves offerCategory and webViewURL unset, so Write emits only fields 1, 3, 4 and 5.
  /// </summary>
  public PromoBannerDM(string id, string assetName, int bundleId, int indexOrder)
    : this()
  {
    this.id = id;
    this.assetName = assetName;
    this.bundleId = bundleId;
    this.indexOrder = indexOrder;
  }

  public OfferCategory offerCategory
  {
    get
    {
      return this._offerCategory;
    }
    set
    {
      // Setting the category, even to the enum's default, raises the flag so Write emits field 2.
      // A banner whose category is never assigned omits the field and reads back with the default
      // value.
      this.__isset.offerCategory = true;
      this._offerCategory = value;
    }
  }

  public string webViewURL
  {
    get
    {
      return this._webViewURL;
    }
    set
    {
      // The flag alone is not enough for Write: a null URL is omitted even when flagged.
      this.__isset.webViewURL = true;
      this._webViewURL = value;
    }
  }

  /// <summary>
  /// Reads fields in any order, skipping unknown IDs and wrong types. offerCategory and webViewURL
  /// go through their setters so their flags reflect what arrived, and the cast on field 2 accepts
  /// any int.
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
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.offerCategory = (OfferCategory) iprot.ReadI32();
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
            this.indexOrder = iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 6:
          if (tfield.Type == Thrift.Protocol.TType.String)
          {
            this.webViewURL = iprot.ReadString();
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
  /// Writes fields in ascending ID order using one reused TField. IDs must stay in step with Read:
  /// here field 2 is offerCategory, not assetName as in the offer structs.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot)
  {
    Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("PromoBannerDM");
    oprot.WriteStructBegin(structure);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    field.Name = "id";
    field.Type = Thrift.Protocol.TType.String;
    field.ID = (short) 1;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.id);
    oprot.WriteFieldEnd();
    if (this.__isset.offerCategory)
    {
      field.Name = "offerCategory";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = (short) 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int) this.offerCategory);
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
    field.Name = "indexOrder";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 5;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.indexOrder);
    oprot.WriteFieldEnd();
    if (this.webViewURL != null && this.__isset.webViewURL)
    {
      field.Name = "webViewURL";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = (short) 6;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(this.webViewURL);
      oprot.WriteFieldEnd();
    }
    // The Stop marker ends the struct for Read's loop.
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }

  [System.Serializable]
  public struct Isset
  {
    public bool offerCategory;
    public bool webViewURL;
  }
}
