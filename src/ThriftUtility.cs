/*
 * Converts Thrift structs to and from bytes through in-memory buffers in binary, compact and JSON
 * encoding. ConvertBinaryProtocolToJsonProtocol re-encodes binary input as JSON without knowing
 * its struct type. It reads each value from the binary protocol and writes the same value to the
 * JSON protocol in lockstep. ReadStruct and ReadField call each other to walk nested structs and
 * containers, so the read and write calls stay paired in the same order.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;
using Thrift.Transport;

public static class ThriftUtility
{
    /// <summary>
    /// Deserializes a byte[] into a thrift struct.
    /// </summary>
    /// <param name="bytes">Bytes.</param>
    public static T DeserializeBinary<T>(byte[] bytes, bool process = false) where T : TBase, new()
    {
        // A new T is created and then filled by Read. The process flag is passed unchanged to the
        // TMemoryBuffer constructor.
        T thriftStruct = new T();

        thriftStruct.Read(new TBinaryProtocol(new TMemoryBuffer(bytes, process)));

        return thriftStruct;
    }

    public static T DeserializeCompact<T>(byte[] bytes) where T : TBase, new()
    {
        T thriftStruct = new T();

        thriftStruct.Read(new TCompactProtocol(new TMemoryBuffer(bytes)));

        return thriftStruct;
    }
    
    public static T DeserializeJson<T>(byte[] bytes) where T : TBase, new()
    {
        T thriftStruct = new T();
        
        thriftStruct.Read(new TJSONProtocol(new TMemoryBuffer(bytes)));
        
        return thriftStruct;
    }
    
    public static byte[] SerializeBinary(TBase thriftStruct, bool process = false)
    {
        // The struct is written into an empty buffer, and the written buffer is returned.
        var transport = new TMemoryBuffer(process);
        thriftStruct.Write(new TBinaryProtocol(transport));
        return transport.GetBuffer();

    }

    public static byte[] SerializeCompact(TBase thriftStruct)
    {
        var transport = new TMemoryBuffer();
        thriftStruct.Write(new TCompactProtocol(transport));
        return transport.GetBuffer();
    }

    public static byte[] SerializeJson(TBase thriftStruct)
    {
        var transport = new TMemoryBuffer();
        thriftStruct.Write(new TJSONProtocol(transport));
        return transport.GetBuffer();
    }

    public static byte[] ConvertBinaryProtocolToJsonProtocol(byte[] bytes)
    {
        // The input must hold a single struct at its top level, since walking it starts with
        // ReadStruct.
        var binaryTransport = new TMemoryBuffer(bytes, false);
        var binaryProtocol = new TBinaryProtocol(binaryTransport);

        var jsonTransport = new TMemoryBuffer();
        var jsonProtocol = new TJSONProtocol(jsonTransport);

        ReadStruct(binaryProtocol, jsonProtocol);

        return jsonTransport.GetBuffer();
    }

    private static bool ReadStruct(TProtocol prot, TProtocol protOut)
    {
        TStruct struc = prot.ReadStructBegin();

        // Binary encoding carries no struct or field names, so a placeholder name is set before
        // writing.
        if(String.IsNullOrEmpty(struc.Name))
            struc.Name = "$ANOM_S";

        protOut.WriteStructBegin(struc);

        while (true)
        {
            TField field = prot.ReadFieldBegin();
            // A Stop field type marks the end of the struct's fields.
            if (field.Type == TType.Stop)
            {
                break;
            }

            if(String.IsNullOrEmpty(field.Name))
                field.Name = "$ANOM_F";

            protOut.WriteFieldBegin(field);
            // The field's value is copied first, and then both sides close the field in the same
            // order.
            ReadField(prot, protOut, field.Type);
            prot.ReadFieldEnd();
            protOut.WriteFieldEnd();
        }
        prot.ReadStructEnd();

        protOut.WriteStructEnd();
        return true;
    }

    private static bool ReadField(TProtocol prot, TProtocol protOut, TType type)
    {
        // Primitive types are read and written straight away in the same type. A type not listed
        // here reads and writes nothing and still returns true.
        switch (type)
        {
            case TType.Bool:
                protOut.WriteBool(prot.ReadBool());
                break;
            case TType.Byte:
                protOut.WriteByte(prot.ReadByte());
                break;
            case TType.I16:
                protOut.WriteI16(prot.ReadI16());
                break;
            case TType.I32:
                protOut.WriteI32(prot.ReadI32());
                break;
            case TType.I64:
                protOut.WriteI64(prot.ReadI64());
                break;
            case TType.Double:
                protOut.WriteDouble(prot.ReadDouble());
                break;
            case TType.String:
                protOut.WriteString(prot.ReadString());
                break;
            case TType.Map:
                var map = prot.ReadMapBegin();

                // An empty map whose key type came back as Stop gets Map as its key and value type
                // before the header is written. With a count of 0, the loop reads no entries.
                if(map.Count == 0 && map.KeyType == TType.Stop)
                {
                    map.KeyType = TType.Map;
                    map.ValueType = TType.Map;
                }

                protOut.WriteMapBegin(map);
                for(int i = 0; i < map.Count; i++)
                {
                    // Each entry is a key followed by its value, so both are copied in that order
                    // with their own types.
                    ReadField(prot, protOut, map.KeyType);
                    ReadField(prot, protOut, map.ValueType);
                }
                prot.ReadMapEnd();
                protOut.WriteMapEnd();
                break;
            case TType.Set:
                var set = prot.ReadSetBegin();
                protOut.WriteSetBegin(set);
                for (int i = 0; i < set.Count; i++)
                {
                    ReadField(prot, protOut, set.ElementType);
                }
                prot.ReadSetEnd();
                protOut.WriteSetEnd();
                break;
            case TType.List:
                var list = prot.ReadListBegin();
                protOut.WriteListBegin(list);
                for (int i = 0; i < list.Count; i++)
                {
                    ReadField(prot, protOut, list.ElementType);
                }
                prot.ReadListEnd();
                protOut.WriteListEnd();
                break;
            case TType.Struct:
                // Nested structs go back through ReadStruct, which copies their fields in the same
                // way.
                if (!ReadStruct(prot, protOut))
                {
                    return false;
                }
                break;
        }

        return true;
    }
}
