/*
 * Holds what a bank purchase yielded: a list of RewardItem structs and a list of strings called
 * duplicatedChampions, carried as Thrift lists in fields 1 and 2. Read sizes each array from the
 * list header and fills it element by element, handing each RewardItem to that item's own Read.
 * Write emits both lists unconditionally and takes their counts from the array lengths.
 */
using System;

[Serializable]
public class BankBuyOfferResponseObject : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    public RewardItem[] rewardItems;

    public string[] duplicatedChampions;

    public BankBuyOfferResponseObject() {
    }

    public BankBuyOfferResponseObject(RewardItem[] rewardItems, string[] duplicatedChampions) : this() {
        this.rewardItems = rewardItems;
        this.duplicatedChampions = duplicatedChampions;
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
                    if (field.Type == Thrift.Protocol.TType.List) {
                        {
                            // The header count sets the array size: a list of 3 items yields an
                            // array of length 3 and exactly 3 nested reads, and a count of 0 gives
                            // an empty array rather than null.
                            Thrift.Protocol.TList _list8 = iprot.ReadListBegin();
                            rewardItems = new RewardItem[_list8.Count];
                            for(int _i9 = 0; _i9 < _list8.Count; _i9++) {
                                // A new RewardItem is needed for every slot, because a freshly
                                // allocated array holds only null entries.
                                rewardItems[_i9] = new RewardItem();
                                rewardItems[_i9].Read(iprot);
                            }
                            iprot.ReadListEnd();
                        }
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 2:
                    if (field.Type == Thrift.Protocol.TType.List) {
                        {
                            Thrift.Protocol.TList _list10 = iprot.ReadListBegin();
                            // Field 2 replaces any earlier array as a whole. If the field is
                            // absent or is not a list, duplicatedChampions keeps its previous
                            // value, which is null on a new instance.
                            duplicatedChampions = new string[_list10.Count];
                            for(int _i11 = 0; _i11 < _list10.Count; _i11++) {
                                duplicatedChampions[_i11] = iprot.ReadString();
                            }
                            iprot.ReadListEnd();
                        }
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BankBuyOfferResponseObject");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "rewardItems";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        {
            // The element type declared here, Struct, has to match what Read expects for each
            // item. Both arrays must be non-null, since their Length is read directly.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, rewardItems.Length));
            foreach (RewardItem _iter12 in rewardItems)
            {
                _iter12.Write(oprot);
            }
            oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
        field.Name = "duplicatedChampions";
        field.Type = Thrift.Protocol.TType.List;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        {
            // Strings are written in array order, and Read restores them in that same order.
            oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.String, duplicatedChampions.Length));
            foreach (string _iter13 in duplicatedChampions)
            {
                oprot.WriteString(_iter13);
            }
            oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

}
