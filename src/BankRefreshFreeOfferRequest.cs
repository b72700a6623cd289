/*
 * Carries a single string id in field 1 of a Thrift struct, with the same layout as
 * BankBuyFreeOfferRequest but its own struct name. Read takes the value only from a string-typed
 * field 1.
 */
using System;

[Serializable]
public class BankRefreshFreeOfferRequest : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    public string id;

    public BankRefreshFreeOfferRequest() {
    }

    public BankRefreshFreeOfferRequest(string id) : this() {
        this.id = id;
    }


    /// <summary>
    /// Other IDs, and field 1 with a different type, go to Skip so the reader stays on the next
    /// field header. The loop ends at Stop.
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
                default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
            }
            iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BankRefreshFreeOfferRequest");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "id";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // id is written on every call, since the class keeps no presence flag for it.
        oprot.WriteString(id);
        oprot.WriteFieldEnd();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

}
