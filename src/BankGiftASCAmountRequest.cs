/*
 * Sends one 32-bit integer, amount, as field 1 of a Thrift struct; Read assigns it only when the
 * wire type is I32, and Write always emits it.
 */
using System;

[Serializable]
public class BankGiftASCAmountRequest : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    public int amount;

    public BankGiftASCAmountRequest() {
    }

    public BankGiftASCAmountRequest(int amount) : this() {
        this.amount = amount;
    }


    /// <summary>
    /// A missing or mistyped field 1 leaves amount unchanged, and it is 0 on a new request, so a
    /// decoded 0 looks the same as an absent value.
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
                    if (field.Type == Thrift.Protocol.TType.I32) {
                        amount = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BankGiftASCAmountRequest");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "amount";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        // amount gets no range check, so a negative value is written exactly as given.
        oprot.WriteI32(amount);
        oprot.WriteFieldEnd();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

}
