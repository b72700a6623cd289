/*
 * Wraps a single string id as field 1 of a Thrift struct, for a request whose only content is that
 * id; Read assigns it only when the wire type is a string.
 */
using System;

[Serializable]
public class BankBuyFreeOfferRequest : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    public string id;

    public BankBuyFreeOfferRequest() {
    }

    public BankBuyFreeOfferRequest(string id) : this() {
        this.id = id;
    }


    /// <summary>
    /// Any field other than a string-typed ID 1 is skipped. If no such field arrives, id keeps its
    /// previous value, which is null on a new instance.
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BankBuyFreeOfferRequest");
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
