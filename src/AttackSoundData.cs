/*
 * Carries a sound name and the integer id of the bundle that holds it, serialized as a Thrift
 * struct: field 1 is the string soundName and field 2 is the I32 soundBundleId. Write always emits
 * both fields, and Read fills them from whatever the stream provides.
 */
using System;

[Serializable]
public class AttackSoundData : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    public string soundName;

    public int soundBundleId;

    public AttackSoundData() {
    }

    public AttackSoundData(string soundName, int soundBundleId) : this() {
        this.soundName = soundName;
        this.soundBundleId = soundBundleId;
    }


    /// <summary>
    /// Loops over field headers until Stop. A known ID with the wrong wire type is skipped instead
    /// of assigned. A field missing from the stream leaves its current value untouched, so a reused
    /// instance can carry old values over.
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
                        soundName = iprot.ReadString();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 2:
                    if (field.Type == Thrift.Protocol.TType.I32) {
                        soundBundleId = iprot.ReadI32();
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
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("AttackSoundData");
        oprot.WriteStructBegin(struc);
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        field.Name = "soundName";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(soundName);
        oprot.WriteFieldEnd();
        field.Name = "soundBundleId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(soundBundleId);
        oprot.WriteFieldEnd();
        // The Stop marker closes the field list, and it is what ends the loop in Read.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

}
