/*
 * Encodes a purchase request with a required string id in field 1 and an optional string
 * currencyId in field 2. currencyId goes through a property whose setter marks it present in
 * __isset. Write sends field 2 only when that flag is set and the value is non-null, so a request
 * without a currency carries just the id.
 */
using System;

[Serializable]
public class BankBuyOfferRequest : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    private string _currencyId;

    public string id;

    public Isset __isset;
    [Serializable]
    public struct Isset {
        public bool currencyId;
    }

    public BankBuyOfferRequest() {
    }

    public BankBuyOfferRequest(string id) : this() {
        this.id = id;
    }

    public string currencyId
    {
      get
      {
        return _currencyId;
      }
      set
      {
        __isset.currencyId = true;
        this._currencyId = value;
      }
    }

    /// <summary>
    /// Because Read assigns currencyId through the property, a decoded request that contained field
    /// 2 will also write it back out. Mismatched types and unknown IDs are skipped.
    /// </summary>
    public void Read (Thrift.Protocol.TProtocol iprot)
    {
        iprot.ReadStructBegin();
        while (true)
        {
            Thrift.Protocol.TField field = iprot.ReadFieldBegin();
            if (field.Type == Thrift.Protocol.TType.Stop) {
                break;
            }
            switch (field.ID)
            {
                case 1:
                    if (field.Type == Thrift.Protocol.TType.String) {
                        id = iprot.ReadString();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 2:
                    if (field.Type == Thrift.Protocol.TType.String) {
                        currencyId = iprot.ReadString();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
            }
            iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BankBuyOfferRequest");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "id";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(id);
        oprot.WriteFieldEnd();
        // For example, new BankBuyOfferRequest("x") writes only field 1, and setting currencyId to
        // "y" adds field 2. Setting currencyId to null raises the flag, but the null check still
        // drops the field.
        if (currencyId != null && __isset.currencyId) {
            field.Name = "currencyId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(currencyId);
            oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

}
