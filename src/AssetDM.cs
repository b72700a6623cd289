/*
 * Holds one asset reference, made of a string id, a 32-bit bundleId and an asset name, and
 * converts it to and from a Thrift protocol stream. Read and Write match each other by field ID: 1
 * is id as a string, 2 is bundleId as an I32, and 3 is assetName as a string. Write emits all
 * three fields on every call and keeps no presence flags, so a default instance still sends a
 * bundleId of 0.
 */
using System;

[Serializable]
public class AssetDM : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    public string id;

    public int bundleId;

    public string assetName;

    public AssetDM() {
    }

    public AssetDM(string id, int bundleId, string assetName) : this() {
        this.id = id;
        this.bundleId = bundleId;
        this.assetName = assetName;
    }


    /// <summary>
    /// Reads field headers until the Stop marker. A known ID is assigned only when its wire type
    /// matches, and any other value is skipped so the reader stays aligned. Fields absent from the
    /// stream keep whatever the instance already held.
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
                    if (field.Type == Thrift.Protocol.TType.I32) {
                        bundleId = iprot.ReadI32();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 3:
                    if (field.Type == Thrift.Protocol.TType.String) {
                        assetName = iprot.ReadString();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                // An unknown ID, such as a 4, is consumed and dropped rather than failing the
                // read.
                default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
            }
            iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
    }

    public void Write(Thrift.Protocol.TProtocol oprot) {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AssetDM");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "id";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(id);
        oprot.WriteFieldEnd();
        field.Name = "bundleId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(bundleId);
        oprot.WriteFieldEnd();
        field.Name = "assetName";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(assetName);
        oprot.WriteFieldEnd();
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

}
