/*
 * Pairs a required purchase result, payload, with an optional UserProfile and serializes both as a
 * Thrift struct, with field 1 as the payload struct and field 2 as the user struct. The user
 * property's setter records presence in __isset, and Write includes field 2 only when that flag is
 * set and the profile is non-null. Read builds fresh nested objects and hands the stream to their
 * own Read methods, so decoding recurses through BankBuyOfferResponseObject and UserProfile.
 */
using System;

[Serializable]
public class BankBuyFreeOfferResponse : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    private UserProfile _user;

    public BankBuyOfferResponseObject payload;

    /// <summary>
    /// Presence flag for the optional user. The property setter raises it, including when Read
    /// assigns through that setter, and no code here lowers it.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
        public bool user;
    }

    public BankBuyFreeOfferResponse() {
    }

    public BankBuyFreeOfferResponse(BankBuyOfferResponseObject payload) : this() {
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BankBuyFreeOfferResponse");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "payload";
        field.Type = Thrift.Protocol.TType.Struct;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // payload has no presence or null check, so it must be assigned before Write is called.
        payload.Write(oprot);
        oprot.WriteFieldEnd();
        // Assigning null through the property still raises the flag, so the null check is what
        // keeps an empty user off the wire.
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
