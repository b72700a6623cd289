/*
 * Describes one store offer and decides how and whether the current user sees it: localized texts,
 * price per currency, sort order, the asset to load, and availability from events, migration,
 * player rank, step-up purchase state and server time. When stepUpStoreOffer is attached, its sort
 * index and start and end stamps replace the offer's own, and stepUpOffer ties the offer to one
 * step of that sequence. Read and Write carry fields 1 to 23 over Thrift, with nested
 * CurrencyAlternativeDM records in field 10. Properties with setters raise __isset flags that
 * decide whether Write emits them, while id, sortIndex, assetName, bundleId, currencyAlternatives,
 * offerCategory and availableOnlyInEvent are always written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class StoreOfferDM : AssetDM, Thrift.Protocol.TAbstractBase, Thrift.Protocol.TBase, ILocalizedName, BaseOfferDM
{
    private string _rewardSetId;
    private string _regular_GachaId;
    private string _guaranteed_GachaId;
    private int _limitPerUser;
    private string _endTime;
    private string _saleCurrencyId;
    private bool _bonus;
    private string _eventAssetName;
    private int _eventBundleId;
    private int _minPlayerRank;
    private string _guaranteedGachaAssetName;
    private int _guaranteedGachaBundleId;
    private ForceSide _forceSide;
    private bool _availableOnlyIfMigrated;
    private int _maxPlayerRank;
    private string _startTime;
    /// <summary>
    /// Plain field with no __isset flag, serialized as field 7 on every Write.
    /// </summary>
    public int sortIndex;
    public CurrencyAlternativeDM[] currencyAlternatives;
    public OfferCategory offerCategory;
    public bool availableOnlyInEvent;
    /// <summary>
    /// Server-time stamps used by hasStarted and hasExpired. Read and Write never touch them, and
    /// the startTime and endTime setters do not fill them, so they keep whatever other code
    /// assigns, 0 by default.
    /// </summary>
    public long startTimeTs;
    public long endTimeTs;
    /// <summary>
    /// When set, the step-up container's sortIndex, startTimeTs and endTimeTs take the place of
    /// this offer's own. IsAvailable reads it together with stepUpOffer, which names the step this
    /// offer belongs to.
    /// </summary>
    public StepUpStoreOfferDM stepUpStoreOffer;
    public StepUpOfferDM stepUpOffer;

    public StoreOfferDM()
    {
    }

    /// <summary>
    /// Builds an offer in code instead of from a stream. None of these assignments raise an __isset
    /// flag, so the optional properties stay unset and Write omits them until they are assigned.
    /// </summary>
    public StoreOfferDM(string id, int sortIndex, string assetName, int bundleId, CurrencyAlternativeDM[] currencyAlternatives, OfferCategory offerCategory, bool availableOnlyInEvent) : this()
    {
        this.id = id;
        this.sortIndex = sortIndex;
        this.assetName = assetName;
        this.bundleId = bundleId;
        this.currencyAlternatives = currencyAlternatives;
        this.offerCategory = offerCategory;
        this.availableOnlyInEvent = availableOnlyInEvent;
    }

    /// <summary>
    /// Localization keys are the offer id plus a suffix: id "offer1" looks up "offer1_name" here,
    /// "offer1_description" and "offer1_bonus" in the next two properties.
    /// </summary>
    public string name
    {
        get
        {
            return AppLocalization.instance.Get(this.id + "_name");
        }
    }

    public string description
    {
        get
        {
            return AppLocalization.instance.Get(this.id + "_description");
        }
    }

    public string bonusText
    {
        get
        {
            return AppLocalization.instance.Get(this.id + "_bonus");
        }
    }

    /// <summary>
    /// The base-prefixed members serve the BaseOfferDM interface; baseId, baseForceSide and
    /// baseCategory pass values straight through, while the rest apply step-up or event rules.
    /// </summary>
    public string baseId
    {
        get
        {
            return this.id;
        }
    }

    /// <summary>
    /// Example: with a step-up store offer at sortIndex 3 and the offer's own sortIndex 7, the
    /// offer sorts at 3.
    /// </summary>
    public int baseSortIndex
    {
        get
        {
            return stepUpStoreOffer != null ? stepUpStoreOffer.sortIndex : sortIndex;
        }
    }

    public ForceSide baseForceSide
    {
        get
        {
            return this.forceSide;
        }
    }

    public OfferCategory baseCategory
    {
        get
        {
            return this.offerCategory;
        }
    }

    /// <summary>
    /// The start test is strict, so when server time equals the start stamp the offer has not
    /// started yet.
    /// </summary>
    public bool hasStarted
    {
        get
        {
            long currentTime = TimeUtility.ServerTs;
            if (stepUpStoreOffer != null)
            {
                return currentTime > stepUpStoreOffer.startTimeTs;
            }
            else
            {
                return currentTime > startTimeTs;
            }
        }
    }

    /// <summary>
    /// An end stamp of 0 or below means no end, so the offer never expires. Otherwise it expires
    /// only once server time passes the end: end 1000 with server time 1000 still gives false.
    /// </summary>
    public bool hasExpired
    {
        get
        {
            long end = stepUpStoreOffer != null ? stepUpStoreOffer.endTimeTs : endTimeTs;
            return end > 0 && end < TimeUtility.ServerTs;
        }
    }

    /// <summary>
    /// With any event active and a non-empty eventAssetName, the event asset wins. Otherwise an
    /// event-only offer has no asset and returns null, and any other offer returns assetName;
    /// baseBundleId follows the same branches.
    /// </summary>
    public string baseAssetName
    {
        get
        {
            if (SWTDEventManager.instance.IsAnyEventActive() &&
                !string.IsNullOrEmpty(this.eventAssetName))
            {
                return this.eventAssetName;
            }

            return this.availableOnlyInEvent ? null : this.assetName;
        }
    }

    public int baseBundleId
    {
        get
        {
            // The event bundle is used under the same rule as the event asset in baseAssetName.
            // Otherwise event-only offers give -1.
            if (SWTDEventManager.instance.IsAnyEventActive() &&
                !string.IsNullOrEmpty(this.eventAssetName))
            {
                return this.eventBundleId;
            } else {
                return this.availableOnlyInEvent ? -1 : this.bundleId;
            }
        }
    }

    /// <summary>
    /// Takes the first alternative whose currencyId matches, then asks for its sale amount only if
    /// that currency is saleCurrencyId. No match gives 0. Example: one alternative "a" with amount
    /// 100 and saleAmount 80, with saleCurrencyId "a", gives 80 for "a" and 0 for "b".
    /// </summary>
    public int GetPriceFromCurrency(string currencyId)
    {
        CurrencyAlternativeDM currencyAlternativeDM = this.currencyAlternatives.Where(a => a.currencyId == currencyId).FirstOrDefault();
        return (currencyAlternativeDM == null) ? 0 : currencyAlternativeDM.GetCurrentAmount(currencyId == this.saleCurrencyId);
    }

    /// <summary>
    /// Checks run in order and the first failing one returns false. Event-only offers need an
    /// active event, migration-only offers need a migrated user, and step-up offers must be the
    /// current step with purchases left. Last, rank, remaining per-user purchases and the time
    /// window must all pass.
    /// </summary>
    public bool IsAvailable
    {
        get
        {
            if (this.availableOnlyInEvent && !SWTDEventManager.instance.IsAnyEventActive())
            {
                return false;
            }

            UserProfile userProfile = UserProfileManager.instance.userProfile;
            if(this.availableOnlyIfMigrated && !userProfile.basicUserData.migrated)
            {
                return false;
            }

            // The step index is compared first, so an offer for a step other than the current one
            // is hidden even if that step still has purchases.
            if (stepUpOffer != null)
            {
                if (stepUpOffer.index != stepUpStoreOffer.currentStepUpOfferIndex) {
                    return false;
                }
                if (! stepUpStoreOffer.StepHasRemainingPurchases(stepUpOffer)) {
                    return false;
                }
            }

            // Rank bounds are inclusive: min 5 and max 10 accept ranks 5 through 10. Because &&
            // short-circuits, HasPurchasesLeft and the time window are evaluated only after both
            // rank tests pass.
            return this.minPlayerRank <= userProfile.playerRank && userProfile.playerRank <= this.maxPlayerRank && userProfile.HasPurchasesLeft(this) && this.isValidInTime;
        }
    }

    /// <summary>
    /// Both parts read the step-up container's stamps when one is attached, so the window shown is
    /// the container's and not the offer's own.
    /// </summary>
    public bool isValidInTime
    {
        get
        {
            return this.hasStarted && !this.hasExpired;
        }
    }


    /// <summary>
    /// Each setter below stores the value and raises the matching __isset flag that Write checks.
    /// Assigning null to a string still raises the flag, but Write skips string fields that are
    /// null.
    /// </summary>
    public string rewardSetId
    {
        get
        {
            return this._rewardSetId;
        }
        set
        {
            this.__isset.rewardSetId = true;
            this._rewardSetId = value;
        }
    }

    public string regular_GachaId
    {
        get
        {
            return this._regular_GachaId;
        }
        set
        {
            this.__isset.regular_GachaId = true;
            this._regular_GachaId = value;
        }
    }

    public string guaranteed_GachaId
    {
        get
        {
            return this._guaranteed_GachaId;
        }
        set
        {
            this.__isset.guaranteed_GachaId = true;
            this._guaranteed_GachaId = value;
        }
    }

    public int limitPerUser
    {
        get
        {
            return this._limitPerUser;
        }
        set
        {
            this.__isset.limitPerUser = true;
            this._limitPerUser = value;
        }
    }

    /// <summary>
    /// endTime and startTime keep the text form carried on the wire; the timing checks use
    /// startTimeTs and endTimeTs instead, which nothing in this class derives from these strings.
    /// </summary>
    public string endTime
    {
        get
        {
            return this._endTime;
        }
        set
        {
            this.__isset.endTime = true;
            this._endTime = value;
        }
    }

    public string saleCurrencyId
    {
        get
        {
            return this._saleCurrencyId;
        }
        set
        {
            this.__isset.saleCurrencyId = true;
            this._saleCurrencyId = value;
        }
    }

    public bool bonus
    {
        get
        {
            return this._bonus;
        }
        set
        {
            this.__isset.bonus = true;
            this._bonus = value;
        }
    }

    public string eventAssetName
    {
        get
        {
            return this._eventAssetName;
        }
        set
        {
            this.__isset.eventAssetName = true;
            this._eventAssetName = value;
        }
    }

    public int eventBundleId
    {
        get
        {
            return this._eventBundleId;
        }
        set
        {
            this.__isset.eventBundleId = true;
            this._eventBundleId = value;
        }
    }

    public int minPlayerRank
    {
        get
        {
            return this._minPlayerRank;
        }
        set
        {
            this.__isset.minPlayerRank = true;
            this._minPlayerRank = value;
        }
    }

    public string guaranteedGachaAssetName
    {
        get
        {
            return this._guaranteedGachaAssetName;
        }
        set
        {
            this.__isset.guaranteedGachaAssetName = true;
            this._guaranteedGachaAssetName = value;
        }
    }

    public int guaranteedGachaBundleId
    {
        get
        {
            return this._guaranteedGachaBundleId;
        }
        set
        {
            this.__isset.guaranteedGachaBundleId = true;
            this._guaranteedGachaBundleId = value;
        }
    }

    public ForceSide forceSide
    {
        get
        {
            return this._forceSide;
        }
        set
        {
            this.__isset.forceSide = true;
            this._forceSide = value;
        }
    }

    public bool availableOnlyIfMigrated
    {
        get
        {
            return this._availableOnlyIfMigrated;
        }
        set
        {
            this.__isset.availableOnlyIfMigrated = true;
            this._availableOnlyIfMigrated = value;
        }
    }

    public int maxPlayerRank
    {
        get
        {
            return this._maxPlayerRank;
        }
        set
        {
            this.__isset.maxPlayerRank = true;
            this._maxPlayerRank = value;
        }
    }

    public string startTime
    {
        get
        {
            return this._startTime;
        }
        set
        {
            this.__isset.startTime = true;
            this._startTime = value;
        }
    }


    /// <summary>
    /// Reads fields until Stop, matching each by id and expected wire type. Unknown ids and type
    /// mismatches are skipped. Fields missing from the stream keep their current values, and
    /// properties assigned here raise their __isset flags so a later Write sends them again.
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
            if (field.Type == Thrift.Protocol.TType.String) {
              rewardSetId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 3:
            if (field.Type == Thrift.Protocol.TType.String) {
              regular_GachaId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 4:
            if (field.Type == Thrift.Protocol.TType.String) {
              guaranteed_GachaId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 5:
            if (field.Type == Thrift.Protocol.TType.I32) {
              limitPerUser = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 6:
            if (field.Type == Thrift.Protocol.TType.String) {
              endTime = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 7:
            if (field.Type == Thrift.Protocol.TType.I32) {
              sortIndex = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 8:
            if (field.Type == Thrift.Protocol.TType.String) {
              assetName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 9:
            if (field.Type == Thrift.Protocol.TType.I32) {
              bundleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 10:
            if (field.Type == Thrift.Protocol.TType.List) {
              {
                // The list header gives the element count. A new array of that size replaces any
                // earlier one, and CurrencyAlternativeDM.Read fills each element in stream order.
                Thrift.Protocol.TList _list8 = iprot.ReadListBegin();
                this.currencyAlternatives = new CurrencyAlternativeDM[_list8.Count];
                for(int _i9 = 0; _i9 < _list8.Count; ++_i9)
                {
                  currencyAlternatives[_i9] = new CurrencyAlternativeDM();
                  currencyAlternatives[_i9].Read(iprot);
                }
                iprot.ReadListEnd();
              }
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 11:
            if (field.Type == Thrift.Protocol.TType.String) {
              saleCurrencyId = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 12:
            if (field.Type == Thrift.Protocol.TType.I32) {
              // The raw int is cast without a range check, so a number with no named OfferCategory
              // member is stored as is.
              offerCategory = (OfferCategory)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 13:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              bonus = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 14:
            if (field.Type == Thrift.Protocol.TType.String) {
              eventAssetName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 15:
            if (field.Type == Thrift.Protocol.TType.I32) {
              eventBundleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 16:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              // availableOnlyInEvent is a plain field, so reading it raises no flag; Write sends
              // it every time.
              availableOnlyInEvent = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 17:
            if (field.Type == Thrift.Protocol.TType.I32) {
              minPlayerRank = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 18:
            if (field.Type == Thrift.Protocol.TType.String) {
              guaranteedGachaAssetName = iprot.ReadString();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 19:
            if (field.Type == Thrift.Protocol.TType.I32) {
              guaranteedGachaBundleId = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 20:
            if (field.Type == Thrift.Protocol.TType.I32) {
              forceSide = (ForceSide)iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 21:
            if (field.Type == Thrift.Protocol.TType.Bool) {
              availableOnlyIfMigrated = iprot.ReadBool();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 22:
            if (field.Type == Thrift.Protocol.TType.I32) {
              maxPlayerRank = iprot.ReadI32();
            } else { 
              Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
            }
            break;
          case 23:
            if (field.Type == Thrift.Protocol.TType.String) {
              startTime = iprot.ReadString();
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
    /// Fields are written in id order 1 to 23. Unflagged members go out every time, flagged ones
    /// only when their __isset flag is raised, and string ones only when also non-null.
    /// </summary>
    public void Write(Thrift.Protocol.TProtocol oprot) {
      Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("StoreOfferDM");
      oprot.WriteStructBegin(struc);
      Thrift.Protocol.TField field = new Thrift.Protocol.TField();
      field.Name = "id";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 1;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(id);
      oprot.WriteFieldEnd();
      if (rewardSetId != null && __isset.rewardSetId) {
        field.Name = "rewardSetId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 2;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(rewardSetId);
        oprot.WriteFieldEnd();
      }
      if (regular_GachaId != null && __isset.regular_GachaId) {
        field.Name = "regular_GachaId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(regular_GachaId);
        oprot.WriteFieldEnd();
      }
      if (guaranteed_GachaId != null && __isset.guaranteed_GachaId) {
        field.Name = "guaranteed_GachaId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(guaranteed_GachaId);
        oprot.WriteFieldEnd();
      }
      if (__isset.limitPerUser) {
        field.Name = "limitPerUser";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 5;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(limitPerUser);
        oprot.WriteFieldEnd();
      }
      if (endTime != null && __isset.endTime) {
        field.Name = "endTime";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 6;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(endTime);
        oprot.WriteFieldEnd();
      }
      field.Name = "sortIndex";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 7;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(sortIndex);
      oprot.WriteFieldEnd();
      field.Name = "assetName";
      field.Type = Thrift.Protocol.TType.String;
      field.ID = 8;
      oprot.WriteFieldBegin(field);
      oprot.WriteString(assetName);
      oprot.WriteFieldEnd();
      field.Name = "bundleId";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 9;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32(bundleId);
      oprot.WriteFieldEnd();
      field.Name = "currencyAlternatives";
      field.Type = Thrift.Protocol.TType.List;
      field.ID = 10;
      oprot.WriteFieldBegin(field);
      {
        // The list header carries the Struct element type and the array length, and each
        // alternative then writes itself through the same protocol.
        oprot.WriteListBegin(new Thrift.Protocol.TList(Thrift.Protocol.TType.Struct, currencyAlternatives.Length));
        foreach (CurrencyAlternativeDM _iter10 in currencyAlternatives)
        {
          _iter10.Write(oprot);
        }
        oprot.WriteListEnd();
      }
      oprot.WriteFieldEnd();
      if (saleCurrencyId != null && __isset.saleCurrencyId) {
        field.Name = "saleCurrencyId";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 11;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(saleCurrencyId);
        oprot.WriteFieldEnd();
      }
      field.Name = "offerCategory";
      field.Type = Thrift.Protocol.TType.I32;
      field.ID = 12;
      oprot.WriteFieldBegin(field);
      oprot.WriteI32((int)offerCategory);
      oprot.WriteFieldEnd();
      if (__isset.bonus) {
        field.Name = "bonus";
        field.Type = Thrift.Protocol.TType.Bool;
        field.ID = 13;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(bonus);
        oprot.WriteFieldEnd();
      }
      if (eventAssetName != null && __isset.eventAssetName) {
        field.Name = "eventAssetName";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(eventAssetName);
        // eventBundleId is written on its own flag, regardless of whether eventAssetName was
        // written.
        oprot.WriteFieldEnd();
      }
      if (__isset.eventBundleId) {
        field.Name = "eventBundleId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 15;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(eventBundleId);
        oprot.WriteFieldEnd();
      }
      field.Name = "availableOnlyInEvent";
      field.Type = Thrift.Protocol.TType.Bool;
      field.ID = 16;
      oprot.WriteFieldBegin(field);
      oprot.WriteBool(availableOnlyInEvent);
      oprot.WriteFieldEnd();
      if (__isset.minPlayerRank) {
        field.Name = "minPlayerRank";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(minPlayerRank);
        oprot.WriteFieldEnd();
      }
      if (guaranteedGachaAssetName != null && __isset.guaranteedGachaAssetName) {
        field.Name = "guaranteedGachaAssetName";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 18;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(guaranteedGachaAssetName);
        oprot.WriteFieldEnd();
      }
      if (__isset.guaranteedGachaBundleId) {
        field.Name = "guaranteedGachaBundleId";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(guaranteedGachaBundleId);
        oprot.WriteFieldEnd();
      }
      if (__isset.forceSide) {
        field.Name = "forceSide";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 20;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)forceSide);
        oprot.WriteFieldEnd();
      }
      if (__isset.availableOnlyIfMigrated) {
        field.Name = "availableOnlyIfMigrated";
        field.Type = Thrift.Protocol.TType.Bool;
        field.ID = 21;
        oprot.WriteFieldBegin(field);
        oprot.WriteBool(availableOnlyIfMigrated);
        oprot.WriteFieldEnd();
      }
      if (__isset.maxPlayerRank) {
        field.Name = "maxPlayerRank";
        field.Type = Thrift.Protocol.TType.I32;
        field.ID = 22;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(maxPlayerRank);
        oprot.WriteFieldEnd();
      }
      if (startTime != null && __isset.startTime) {
        field.Name = "startTime";
        field.Type = Thrift.Protocol.TType.String;
        field.ID = 23;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(startTime);
        oprot.WriteFieldEnd();
      }
      oprot.WriteFieldStop();
      oprot.WriteStructEnd();
    }

    /// <summary>
    /// One flag per setter-backed property; a fresh struct has every flag false, so a newly built
    /// offer writes only the unflagged members.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool rewardSetId;
      public bool regular_GachaId;
      public bool guaranteed_GachaId;
      public bool limitPerUser;
      public bool endTime;
      public bool saleCurrencyId;
      public bool bonus;
      public bool eventAssetName;
      public bool eventBundleId;
      public bool minPlayerRank;
      public bool guaranteedGachaAssetName;
      public bool guaranteedGachaBundleId;
      public bool forceSide;
      public bool availableOnlyIfMigrated;
      public bool maxPlayerRank;
      public bool startTime;
    }
    public StoreOfferDM.Isset __isset = new StoreOfferDM.Isset();
}
