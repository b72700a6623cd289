/*
 * Holds a user's basic profile data, in which every member is optional: identifiers, a display
 * name, flags, counters and several 64-bit timestamps. Each value sits in a private backing field
 * behind a property whose setter records presence in __isset. Write sends only the fields whose
 * flag is raised and also null-checks the two strings. Read assigns through the same properties,
 * so any field it decodes is marked present and is written back. Field IDs run from 1 to 15, with
 * no field 7.
 */
using System;

[Serializable]
public class BasicUserData : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    /// <summary>
    /// Writing one of these fields directly bypasses its __isset flag, and Write would then leave
    /// the value out.
    /// </summary>
    private long __id;
    private string _name;
    private bool _isGuest;
    private string _fbId;
    private int _playerRankPoints;
    private int _championSlots;
    private bool _tutorialEnded;
    private long _firstHardCurrencyPurchaseTs;
    private long _lastEnergyRefilledTs;
    private int _totalHardCurrencySpent;
    private long _registrationTs;
    private bool _isNewUser;
    private long _firstWinTs;
    private bool _migrated;

    /// <summary>
    /// There is one presence flag per property, and all are false on a new instance. A flag turns
    /// true on the first assignment, even of a default such as 0 or false, and no code here turns
    /// it off again.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
        /// <summary>
        /// The flag for the _id property is named _id, while its backing field is __id; the flags
        /// follow the property names, not the storage names.
        /// </summary>
        public bool _id;
        public bool name;
        public bool isGuest;
        public bool fbId;
        public bool playerRankPoints;
        public bool championSlots;
        public bool tutorialEnded;
        public bool firstHardCurrencyPurchaseTs;
        public bool lastEnergyRefilledTs;
        public bool totalHardCurrencySpent;
        public bool registrationTs;
        public bool isNewUser;
        public bool firstWinTs;
        public bool migrated;
    }

    /// <summary>
    /// This parameterless constructor is the only one, so every value is assigned through the
    /// properties after construction.
    /// </summary>
    public BasicUserData() {
    }

    /// <summary>
    /// Every property below follows the same pattern: the getter returns the backing field, and the
    /// setter raises the matching flag before storing the value.
    /// </summary>
    public long _id
    {
      get
      {
        return __id;
      }
      set
      {
        __isset._id = true;
        this.__id = value;
      }
    }

    /// <summary>
    /// For the two string properties, name and fbId, setting null still raises the flag; the extra
    /// null check in Write keeps such a value off the wire.
    /// </summary>
    public string name
    {
      get
      {
        return _name;
      }
      set
      {
        __isset.name = true;
        this._name = value;
      }
    }

    public bool isGuest
    {
      get
      {
        return _isGuest;
      }
      set
      {
        __isset.isGuest = true;
        this._isGuest = value;
      }
    }

    public string fbId
    {
      get
      {
        return _fbId;
      }
      set
      {
        __isset.fbId = true;
        this._fbId = value;
      }
    }

    /// <summary>
    /// playerRankPoints and championSlots are plain 32-bit ints with no range check in the setter,
    /// so negative values are stored and written as given.
    /// </summary>
    public int playerRankPoints
    {
      get
      {
        return _playerRankPoints;
      }
      set
      {
        __isset.playerRankPoints = true;
        this._playerRankPoints = value;
      }
    }

    public int championSlots
    {
      get
      {
        return _championSlots;
      }
      set
      {
        __isset.championSlots = true;
        this._championSlots = value;
      }
    }

    public bool tutorialEnded
    {
      get
      {
        return _tutorialEnded;
      }
      set
      {
        __isset.tutorialEnded = true;
        this._tutorialEnded = value;
      }
    }

    public long firstHardCurrencyPurchaseTs
    {
      get
      {
        return _firstHardCurrencyPurchaseTs;
      }
      set
      {
        __isset.firstHardCurrencyPurchaseTs = true;
        this._firstHardCurrencyPurchaseTs = value;
      }
    }

    public long lastEnergyRefilledTs
    {
      get
      {
        return _lastEnergyRefilledTs;
      }
      set
      {
        __isset.lastEnergyRefilledTs = true;
        this._lastEnergyRefilledTs = value;
      }
    }

    public int totalHardCurrencySpent
    {
      get
      {
        return _totalHardCurrencySpent;
      }
      set
      {
        __isset.totalHardCurrencySpent = true;
        this._totalHardCurrencySpent = value;
      }
    }

    public long registrationTs
    {
      get
      {
        return _registrationTs;
      }
      set
      {
        __isset.registrationTs = true;
        this._registrationTs = value;
      }
    }

    public bool isNewUser
    {
      get
      {
        return _isNewUser;
      }
      set
      {
        __isset.isNewUser = true;
        this._isNewUser = value;
      }
    }

    public long firstWinTs
    {
      get
      {
        return _firstWinTs;
      }
      set
      {
        __isset.firstWinTs = true;
        this._firstWinTs = value;
      }
    }

    public bool migrated
    {
      get
      {
        return _migrated;
      }
      set
      {
        __isset.migrated = true;
        this._migrated = value;
      }
    }

    /// <summary>
    /// Loops over field headers until Stop and dispatches on ID. Each case assigns through its
    /// property only when the wire type matches; for example, field 5 must arrive as I32 to set
    /// playerRankPoints, and a mismatch is skipped. Fields absent from the stream keep both their
    /// value and their flag from before.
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
                // If the same ID appears twice, the later value overwrites the earlier one.
                case 1:
                    if (field.Type == Thrift.Protocol.TType.I64) {
                        _id = iprot.ReadI64();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 2:
                    if (field.Type == Thrift.Protocol.TType.String) {
                        name = iprot.ReadString();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 3:
                    if (field.Type == Thrift.Protocol.TType.Bool) {
                        isGuest = iprot.ReadBool();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 4:
                    if (field.Type == Thrift.Protocol.TType.String) {
                        fbId = iprot.ReadString();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 5:
                    if (field.Type == Thrift.Protocol.TType.I32) {
                        playerRankPoints = iprot.ReadI32();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 6:
                    if (field.Type == Thrift.Protocol.TType.I32) {
                        championSlots = iprot.ReadI32();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                // There is no case 7, so a field with that ID falls to the default branch and is
                // skipped.
                case 8:
                    if (field.Type == Thrift.Protocol.TType.Bool) {
                        tutorialEnded = iprot.ReadBool();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 9:
                    if (field.Type == Thrift.Protocol.TType.I64) {
                        firstHardCurrencyPurchaseTs = iprot.ReadI64();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 10:
                    if (field.Type == Thrift.Protocol.TType.I64) {
                        lastEnergyRefilledTs = iprot.ReadI64();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 11:
                    if (field.Type == Thrift.Protocol.TType.I32) {
                        totalHardCurrencySpent = iprot.ReadI32();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 12:
                    if (field.Type == Thrift.Protocol.TType.I64) {
                        registrationTs = iprot.ReadI64();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 13:
                    if (field.Type == Thrift.Protocol.TType.Bool) {
                        isNewUser = iprot.ReadBool();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 14:
                    if (field.Type == Thrift.Protocol.TType.I64) {
                        firstWinTs = iprot.ReadI64();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 15:
                    if (field.Type == Thrift.Protocol.TType.Bool) {
                        migrated = iprot.ReadBool();
                    } else { 
                        Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                // Unknown IDs, including any above 15, are consumed with Skip so that the next
                // ReadFieldBegin starts at a field boundary.
                default: 
                    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                    break;
            }
            iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
    }

    /// <summary>
    /// Writes fields in ascending ID order, each guarded by its presence flag, so a new instance
    /// produces an empty struct holding only the Stop marker.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
        Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("BasicUserData");
        oprot.WriteStructBegin(struc);
        // One TField is reused for every written field, and its Name, Type and ID are all
        // reassigned before each WriteFieldBegin.
        Thrift.Protocol.TField field = new Thrift.Protocol.TField();
        // Value-typed fields need only the flag: setting _id to 0 still sends field 1 with the
        // value 0, while never setting it sends nothing.
        if (__isset._id) {
            field.Name = "_id";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 1;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(_id);
            oprot.WriteFieldEnd();
        }
        // For example, name = "a" writes field 2, while name = null raises the flag but fails the
        // null check, so field 2 is omitted.
        if (name != null && __isset.name) {
            field.Name = "name";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(name);
            oprot.WriteFieldEnd();
        }
        // Booleans such as isGuest are written whenever flagged, so an explicit false is sent
        // while an untouched one is not.
        if (__isset.isGuest) {
            field.Name = "isGuest";
            field.Type = Thrift.Protocol.TType.Bool;
            field.ID = 3;
            oprot.WriteFieldBegin(field);
            oprot.WriteBool(isGuest);
            oprot.WriteFieldEnd();
        }
        // fbId uses the same two conditions as name, applied to field 4.
        if (fbId != null && __isset.fbId) {
            field.Name = "fbId";
            field.Type = Thrift.Protocol.TType.String;
            field.ID = 4;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(fbId);
            oprot.WriteFieldEnd();
        }
        if (__isset.playerRankPoints) {
            field.Name = "playerRankPoints";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 5;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(playerRankPoints);
            oprot.WriteFieldEnd();
        }
        if (__isset.championSlots) {
            field.Name = "championSlots";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 6;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(championSlots);
            oprot.WriteFieldEnd();
        }
        // tutorialEnded uses ID 8, after the gap at 7 that Read also leaves unhandled.
        if (__isset.tutorialEnded) {
            field.Name = "tutorialEnded";
            field.Type = Thrift.Protocol.TType.Bool;
            field.ID = 8;
            oprot.WriteFieldBegin(field);
            oprot.WriteBool(tutorialEnded);
            oprot.WriteFieldEnd();
        }
        // The timestamp fields, IDs 9, 10, 12 and 14, are all 64-bit and go through WriteI64,
        // matching the I64 type that Read requires for them.
        if (__isset.firstHardCurrencyPurchaseTs) {
            field.Name = "firstHardCurrencyPurchaseTs";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 9;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(firstHardCurrencyPurchaseTs);
            oprot.WriteFieldEnd();
        }
        if (__isset.lastEnergyRefilledTs) {
            field.Name = "lastEnergyRefilledTs";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 10;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(lastEnergyRefilledTs);
            oprot.WriteFieldEnd();
        }
        // totalHardCurrencySpent is a 32-bit value written with WriteI32, and Read accepts it only
        // as I32, so a value sent with any other type is dropped.
        if (__isset.totalHardCurrencySpent) {
            field.Name = "totalHardCurrencySpent";
            field.Type = Thrift.Protocol.TType.I32;
            field.ID = 11;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(totalHardCurrencySpent);
            oprot.WriteFieldEnd();
        }
        if (__isset.registrationTs) {
            field.Name = "registrationTs";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 12;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(registrationTs);
            oprot.WriteFieldEnd();
        }
        if (__isset.isNewUser) {
            field.Name = "isNewUser";
            field.Type = Thrift.Protocol.TType.Bool;
            field.ID = 13;
            oprot.WriteFieldBegin(field);
            oprot.WriteBool(isNewUser);
            oprot.WriteFieldEnd();
        }
        if (__isset.firstWinTs) {
            field.Name = "firstWinTs";
            field.Type = Thrift.Protocol.TType.I64;
            field.ID = 14;
            oprot.WriteFieldBegin(field);
            oprot.WriteI64(firstWinTs);
            oprot.WriteFieldEnd();
        }
        // migrated is the last field, ID 15, and the Stop marker follows it directly.
        if (__isset.migrated) {
            field.Name = "migrated";
            field.Type = Thrift.Protocol.TType.Bool;
            field.ID = 15;
            oprot.WriteFieldBegin(field);
            oprot.WriteBool(migrated);
            oprot.WriteFieldEnd();
        }
        // On the receiving side, this Stop marker is what ends the loop in BasicUserData.Read.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

}
