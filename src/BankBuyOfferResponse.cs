/*
 * Returns the outcome of a purchase as a Thrift struct: a required BankBuyOfferResponseObject in
 * field 1 and an optional UserProfile in field 2. Its wire layout matches BankBuyFreeOfferResponse
 * field for field and differs only in the struct name passed to WriteStructBegin. The user setter
 * raises a presence flag that Write checks, while payload is always written.
 */
using System;

[Serializable]
public class BankBuyOfferResponse : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    private UserProfile _user;

    public BankBuyOfferResponseObject payload;

    public Isset __isset;
    [Serializable]
    public struct Isset {
        public bool user;
    }

    public BankBuyOfferResponse() {
    }

    public BankBuyOfferResponse(BankBuyOfferResponseObject payload) : this() {
        this.payload = payload;
    }

    public UserProfile user
    {
      get
      {
        return _user;
      }
      set
      {
        __isset.user = true;
        this._user = value;
      }
    }

    /// <summary>
    /// Each nested struct is decoded by creating a new instance and calling its Read on the same
    /// protocol. That call consumes the nested struct up to its own Stop before the outer loop
    /// continues.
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
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                        payload = new BankBuyOfferResponseObject();
                        payload.Read(iprot);
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 2:
                    if (field.Type == Thrift.Protocol.TType.Struct) {
                        user = new UserProfile();
                        user.Read(iprot);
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BankBuyOfferResponse");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "payload";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // payload is written without a presence or null check, so it must be assigned before
        // calling Write.
        payload.Write(oprot);
        oprot.WriteFieldEnd();
        // A field 2 received during Read sets the flag through the property, so a decoded response
        // writes its user back out unchanged.
        if (user != null && __isset.user) {
            field.Name = "user";
            field.Type = Thrift.Protocol.TType.Struct;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            user.Write(oprot);
            oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

}
