/*
 * Carries a failure as a Thrift struct holding an ErrorCode, a message and optional extra data,
 * each paired with a presence flag in __isset. The property setters raise those flags, so every
 * constructor that assigns through them marks its fields present, and Write emits only flagged
 * fields. Read restores fields by their Thrift IDs, and the static helpers build errors for
 * exceptions, communication failures, out-of-sync state and deserialization failures.
 */
using System;
using UnityEngine;
using Thrift.Protocol;

[System.SerializableAttribute()]
public class Error : TAbstractBase, TBase
{
  
  
  [System.SerializableAttribute()]
  public struct Isset {
    public bool code;
    public bool message;
    public bool extraData;
  }
  
  private ErrorCode _code;
  private string _message;
  private string _extraData;
  
  public Isset __isset;
  
  public Error(ErrorCode code, string message) {
  	this.code = code;
	this.message = message;
  }
  
  public Error(ErrorCode code, string message, string extraData) : this(code, message) {
	this.extraData = extraData;
  }

  /// <summary>
  /// Copying through the setters flags all three fields as set even when the source left some
  /// unset; a null string among them is still left out by Write.
  /// </summary>
  public Error(Error err) {
	code = err.code;
	message = err.message;
	extraData = err.extraData;
  }
  
  public Error() {
  }

  /// <summary>
  /// Code, then a colon and the message, then a newline and the extra data; a null extraData leaves
  /// the last line empty.
  /// </summary>
  public override string ToString() {
	return string.Format("{0}:{1}\n{2}", code, message, extraData);
  }

  public static Error Exception(System.Exception e) {
	return new Error(ErrorCode.Exception, e.ToString());
  }

  public static Error Communication(string message) {
	return new Error(ErrorCode.Communication, message);
  }

  public static Error OutOfSync() {
    // The empty message is assigned through the setter, so it counts as set and is written.
    return new Error(ErrorCode.OutOfSync, string.Empty);
  }

  public static Error Deserialize(string message) {
	return new Error(ErrorCode.Deserialize, message);
  }
  
  public ErrorCode code
  {
    get
    {
      return _code;
    }
    set
    {
      __isset.code = true;
      this._code = value;
    }
  }
  
  public string message
  {
    get
    {
      return _message;
    }
    set
    {
      __isset.message = true;
      this._message = value;
    }
  }
  
  public string extraData
  {
    get
    {
      return _extraData;
    }
    set
    {
      __isset.extraData = true;
      this._extraData = value;
    }
  }
  
  /// <summary>
  /// Fields are read until a Stop marker; ID 10 carries extraData, and an unknown ID or a known ID
  /// with an unexpected wire type is skipped, leaving that field's flag false.
  /// </summary>
  public void Read (TProtocol iprot)
  {
    TField field;
    iprot.ReadStructBegin();
    while (true)
    {
      field = iprot.ReadFieldBegin();
      if (field.Type == TType.Stop) { 
        break;
      }
      switch (field.ID)
      {
        case 1:
          if (field.Type == TType.I32) {
            code = (ErrorCode)iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 2:
          if (field.Type == TType.String) {
            message = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 10:
          if (field.Type == TType.String) {
            extraData = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        default: 
          TProtocolUtil.Skip(iprot, field.Type);
          break;
      }
      iprot.ReadFieldEnd();
    }
    iprot.ReadStructEnd();
  }

  public void Write(TProtocol oprot) {
    TStruct struc = new TStruct("Error");
    oprot.WriteStructBegin(struc);
    TField field = new TField();
    // code is written whenever flagged, even at the enum's default value; a default-constructed
    // Error writes only the Stop marker.
    if (__isset.code) { 
      field.Name = "code";
      field.Type = TType.I32;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)code);
      oprot.WriteFieldEnd();
    }
    if (message != null && __isset.message) {
      field.Name = "message";
      field.Type = TType.String;
      field.ID = 2;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(message);
      oprot.WriteFieldEnd();
    }
    if (extraData != null && __isset.extraData) {
      field.Name = "extraData";
      field.Type = TType.String;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(extraData);
      oprot.WriteFieldEnd();
    }
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
}
