/// <summary>
/// Describes one reward entry, made of an id, a type and an amount, that Read and Write move to and
/// from a Thrift protocol and that supplies localized name and description text. All three fields
/// are public and have no isset flags, so Write always emits fields 1 to 3.
/// </summary>
[System.Serializable]
public class RewardItem : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase, ILocalizedName
{
  public string rewardId;
  public RewardType rewardType;
  public int rewardAmount;

  public RewardItem()
  {
  }

  public RewardItem(string rewardId, RewardType rewardType, int rewardAmount)
    : this()
  {
    this.rewardId = rewardId;
    this.rewardType = rewardType;
    this.rewardAmount = rewardAmount;
  }

  public string name
  {
    get
    {
      string id = this.rewardId + "_name";
      // An id equal to the name of KnownCurrency.asc gets AppLocalization's dedicated
      // hard-currency string instead of a keyed lookup, and the string comparison is ordinal and
      // case-sensitive. Any other id, such as "sword", looks up "sword_name".
      if (this.rewardId == KnownCurrency.asc.ToString())
        return BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.localizedHardCurrency;
      return BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(id);
    }
  }

  public string description
  {
    get
    {
      string id = this.rewardId + "_description";
      // For the same currency, the description switches to the fixed key gem_description, whereas
      // the name above uses a separate property rather than a key.
      if (this.rewardId == KnownCurrency.asc.ToString())
        id = "gem_description";
      return BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(id);
    }
  }

  /// <summary>
  /// Unknown IDs and wrong types are skipped, fields absent from the input keep their prior values,
  /// and the rewardType cast accepts any int.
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
            this.rewardId = iprot.ReadString();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 2:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.rewardType = (RewardType) iprot.ReadI32();
            break;
          }
          Thrift.Protocol.TProtocolUtil.Skip(iprot, tfield.Type);
          break;
        case 3:
          if (tfield.Type == Thrift.Protocol.TType.I32)
          {
            this.rewardAmount = iprot.ReadI32();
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
  /// Writes all three fields unconditionally, in ID order 1, 2, 3, so a null rewardId is passed
  /// straight to WriteString.
  /// </summary>
  public void Write(Thrift.Protocol.TProtocol oprot)
  {
    Thrift.Protocol.TStruct structure = new Thrift.Protocol.TStruct("RewardItem");
    oprot.WriteStructBegin(structure);
    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
    field.Name = "rewardId";
    field.Type = Thrift.Protocol.TType.String;
    field.ID = (short) 1;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(this.rewardId);
    oprot.WriteFieldEnd();
    field.Name = "rewardType";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 2;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int) this.rewardType);
    oprot.WriteFieldEnd();
    field.Name = "rewardAmount";
    field.Type = Thrift.Protocol.TType.I32;
    field.ID = (short) 3;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32(this.rewardAmount);
    oprot.WriteFieldEnd();
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
}
