#if (UNITY_3_5 || UNITY_3_4)
#define nnDotNet35
#define nnDotNetAll
#elif (UNITY_4_0 || UNITY_4_0_1 || UNITY_4_1 || UNITY_4_2 || UNITY_4_3 || UNITY_4_4 || UNITY_4_5 || UNITY_4_6 || UNITY_4_7 || UNITY_5)
#define nnDotNet40
#define nnDotNetAll
#endif

using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;


[System.Serializable]
public class EffectDM : TAbstractBase, TBase
{
  [NonSerialized]
  public AssetDefDM asset;
  [NonSerialized]
  public List<AmountDM> amountList;
  [NonSerialized]
  public List<StatusDM> statusList;
  private string _assetDefId;
  private string[] _amountIds;
  private string[] _statusIds;
  private float _shieldPenetration;
  private float _armorPenetration;
  private float _delaySeconds;
  private string _spawnId;
  private string[] _skillIds;
  public string id;
  public EffectType effectType;
  public float accuracy;

  public EffectDM() {
  }

  public EffectDM(string id, EffectType effectType, float accuracy) : this() {
    this.id = id;
    this.effectType = effectType;
    this.accuracy = accuracy;
  }

  public AmountDM firstAmount { get { return GetAmountByIndex(0); } }
  public AmountDM secondAmount { get { return GetAmountByIndex(1); } }

  public AmountDM GetAmountByIndex(int index) {
    if (index + 1 > amountList.Count)
      Log.Error("ERROR: OUT OF INDEX! {0}... amountList.Count: {1} ... effectDm id:  {2}", new object[3]
      {
        (object) index,
        (object) amountList.Count,
        (object) this.id
      });
    if (amountList[index] == null)
      Log.Error("ERROR: AMOUNT INDEX {0} IS NULL..  ... effectDm id:  {1}", new object[2]
      {
        (object) index,
        (object) this.id
      });
    return amountList[index];
  }

  public override string ToString() {
    return string.Format("[ EffectDM id:{0}, type:{1}]", (object) this.id, (object) this.effectType);
  }

  [System.Serializable]
  public struct Isset {
    public bool assetDefId;
    public bool amountIds;
    public bool statusIds;
    public bool shieldPenetration;
    public bool armorPenetration;
    public bool delaySeconds;
    public bool spawnId;
    public bool skillIds;
  }

  public EffectDM.Isset __isset;

  public string assetDefId {
    get {
      return _assetDefId;
    }
    set {
      __isset.assetDefId = true;
      _assetDefId = value;
    }
  }

  public string[] amountIds {
    get {
      return _amountIds;
    }
    set {
      __isset.amountIds = true;
      _amountIds = value;
    }
  }

  public string[] statusIds {
    get {
      return _statusIds;
    }
    set {
      __isset.statusIds = true;
      _statusIds = value;
    }
  }

  public float shieldPenetration {
    get {
      return _shieldPenetration;
    }
    set {
      __isset.shieldPenetration = true;
      _shieldPenetration = value;
    }
  }

  public float armorPenetration {
    get {
      return _armorPenetration;
    }
    set {
      __isset.armorPenetration = true;
      _armorPenetration = value;
    }
  }

  public float delaySeconds {
    get {
      return _delaySeconds;
    }
    set {
      __isset.delaySeconds = true;
      _delaySeconds = value;
    }
  }

  public string spawnId {
    get {
      return _spawnId;
    }
    set {
      __isset.spawnId = true;
      _spawnId = value;
    }
  }

  public string[] skillIds {
    get {
      return _skillIds;
    }
    set {
      __isset.skillIds = true;
      _skillIds = value;
    }
  }

  public void Read (TProtocol iprot)
  {
    iprot.ReadStructBegin();
    while (true)
    {
      TField field = iprot.ReadFieldBegin();
      if (field.Type == TType.Stop) { 
        break;
      }
      switch (field.ID)
      {
        case 1:
          if (field.Type == TType.String) {
            this.id = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 2:
          if (field.Type == TType.I32) {
            this.effectType = (EffectType)iprot.ReadI32();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 3:
          if (field.Type == TType.String) {
            this.assetDefId = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 4:
          if (field.Type == TType.List) {
            {
              TList _list26 = iprot.ReadListBegin();
              this.amountIds = new string[_list26.Count];
              for(int _i27 = 0; _i27 < _list26.Count; ++_i27)
              {
                this.amountIds[_i27] = iprot.ReadString();
              }
              iprot.ReadListEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 5:
          if (field.Type == TType.List) {
            {
              TList _list28 = iprot.ReadListBegin();
              this.statusIds = new string[_list28.Count];
              for(int _i29 = 0; _i29 < _list28.Count; ++_i29)
              {
                this.statusIds[_i29] = iprot.ReadString();
              }
              iprot.ReadListEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 7:
          if (field.Type == TType.Double) {
            this.shieldPenetration = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 8:
          if (field.Type == TType.Double) {
            this.armorPenetration = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 9:
          if (field.Type == TType.Double) {
            this.delaySeconds = (float)iprot.ReadDouble();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 10:
          if (field.Type == TType.String) {
            this.spawnId = iprot.ReadString();
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 11:
          if (field.Type == TType.List) {
            {
              TList _list30 = iprot.ReadListBegin();
              this.skillIds = new string[_list30.Count];
              for(int _i31 = 0; _i31 < _list30.Count; ++_i31)
              {
                this.skillIds[_i31] = iprot.ReadString();
              }
              iprot.ReadListEnd();
            }
          } else { 
            TProtocolUtil.Skip(iprot, field.Type);
          }
          break;
        case 12:
          if (field.Type == TType.Double) {
            this.accuracy = (float)iprot.ReadDouble();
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
    TStruct struc = new TStruct("EffectDM");
    oprot.WriteStructBegin(struc);
    TField field = new TField();
    field.Name = "id";
    field.Type = TType.String;
    field.ID = 1;
    oprot.WriteFieldBegin(field);
    oprot.WriteString(id);
    oprot.WriteFieldEnd();
    field.Name = "effectType";
    field.Type = TType.I32;
    field.ID = 2;
    oprot.WriteFieldBegin(field);
    oprot.WriteI32((int)effectType);
    oprot.WriteFieldEnd();
    if (assetDefId != null && __isset.assetDefId) {
      field.Name = "assetDefId";
      field.Type = TType.String;
      field.ID = 3;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(assetDefId);
      oprot.WriteFieldEnd();
    }
    if (amountIds != null && __isset.amountIds) {
      field.Name = "amountIds";
      field.Type = TType.List;
      field.ID = 4;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteListBegin(new TList(TType.String, amountIds.Length));
        foreach (string _iter31 in amountIds)
        {
          oprot.WriteString(_iter31);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (statusIds != null && __isset.statusIds) {
      field.Name = "statusIds";
      field.Type = TType.List;
      field.ID = 5;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteListBegin(new TList(TType.String, statusIds.Length));
        foreach (string _iter32 in statusIds)
        {
          oprot.WriteString(_iter32);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    if (__isset.shieldPenetration) {
      field.Name = "shieldPenetration";
      field.Type = TType.Double;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(shieldPenetration);
      oprot.WriteFieldEnd();
    }
    if (__isset.armorPenetration) {
      field.Name = "armorPenetration";
      field.Type = TType.Double;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(armorPenetration);
      oprot.WriteFieldEnd();
    }
    if (__isset.delaySeconds) {
      field.Name = "delaySeconds";
      field.Type = TType.Double;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteDouble(delaySeconds);
      oprot.WriteFieldEnd();
    }
    if (spawnId != null && __isset.spawnId) {
      field.Name = "spawnId";
      field.Type = TType.String;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(spawnId);
      oprot.WriteFieldEnd();
    }
    if (skillIds != null && __isset.skillIds) {
      field.Name = "skillIds";
      field.Type = TType.List;
      field.ID = 11;
      oprot.WriteFieldBegin(field);
      {
        oprot.WriteListBegin(new TList(TType.String, skillIds.Length));
        foreach (string _iter33 in skillIds)
        {
          oprot.WriteString(_iter33);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
    }
    field.Name = "accuracy";
    field.Type = TType.Double;
    field.ID = 12;
    oprot.WriteFieldBegin(field);
    oprot.WriteDouble(accuracy);
    oprot.WriteFieldEnd();
    oprot.WriteFieldStop();
    oprot.WriteStructEnd();
  }
}
