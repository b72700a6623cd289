/*
 * Holds one price option for an offer, made of a currency id with a regular and a sale amount, and
 * checks whether the current user profile holds enough of that currency. Read and Write carry the
 * three values over a Thrift protocol as field ids 1 to 3. Each property setter raises a matching
 * flag in __isset, and Write emits only flagged fields, so a value travels back out only after a
 * setter or Read has assigned it.
 */
using System;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class CurrencyAlternativeDM : Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase
{
    private string _currencyId;
    private int _amount;
    private int _saleAmount;

    public CurrencyAlternativeDM() {
    }

    /// <summary>
    /// Returns the sale amount when sale is true and the regular amount otherwise; StoreOfferDM
    /// passes true only when this currency is the offer's sale currency.
    /// </summary>
    public int GetCurrentAmount(bool sale)
    {
        return sale ? saleAmount : amount;
    }

    /// <summary>
    /// Compares the user's balance of this currency against the price for the chosen mode. The
    /// currency whose id equals the enum name is read from hardCurrentyAmount, and every other id
    /// is read from the currencies map. Equal counts as enough, so a balance of 50 against a price
    /// of 50 gives true.
    /// </summary>
    public bool IsAvailable(bool sale)
    {
        int num;
        if (this.currencyId == KnownCurrency.asc.ToString())
        {
            num = UserProfileManager.instance.userProfile.hardCurrentyAmount;
        }
        else
        {
            num = UserProfileManager.instance.userProfile.currencies.TryGetValue(this.currencyId);
        }
        return num >= this.GetCurrentAmount(sale);
    }

    public string currencyId
    {
        get
        {
            return this._currencyId;
        }
        set
        {
            this.__isset.currencyId = true;
            this._currencyId = value;
        }
    }

    public int amount
    {
        get
        {
            return this._amount;
        }
        set
        {
            this.__isset.amount = true;
            this._amount = value;
        }
    }

    public int saleAmount
    {
        get
        {
            return this._saleAmount;
        }
        set
        {
            this.__isset.saleAmount = true;
            this._saleAmount = value;
        }
    }


    /// <summary>
    /// Reads fields until the Stop marker. An unknown id, or a known id with a different wire type,
    /// is skipped instead of failing. Fields absent from the stream keep their current values.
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
              currencyId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 2:
            if (field.Type == Thrift.Protocol.TType.I32) {
              amount = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.I32) {
              saleAmount = iprot.ReadI32();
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

    /// <summary>
    /// A default-constructed instance writes only the stop marker, because no __isset flag is
    /// raised; currencyId must also be non-null to be written.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("CurrencyAlternativeDM");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      if (currencyId != null && __isset.currencyId) {
        field.Name = "currencyId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(currencyId);
        oprot.WriteFieldEnd();
      }
      if (__isset.amount) {
        field.Name = "amount";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(amount);
        oprot.WriteFieldEnd();
      }
      if (__isset.saleAmount) {
        field.Name = "saleAmount";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(saleAmount);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// Value-type flag set, so a new instance starts with every flag false.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool currencyId;
      public bool amount;
      public bool saleAmount;
    }
    public CurrencyAlternativeDM.Isset __isset = new CurrencyAlternativeDM.Isset();
}
