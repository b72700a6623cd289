/*
 * Holds one task definition that is read from and written to a Thrift protocol, plus client-side
 * properties that decide whether the task is shown or locked. Read walks the incoming fields by
 * numeric ID and routes each one to a member, and Write emits them back. Optional members go
 * through property setters that raise flags in __isset, and Write only emits an optional field
 * whose flag is set. The computed properties look things up in shared singletons: localization,
 * the current data model's task and world tables, and the user profile. canDisplay combines them
 * in a fixed order, so earlier checks can hide a task before later ones run.
 */
using System;
using Thrift.Protocol;
using BridaFen.Common.Singleton;
using System.Collections.Generic;

[Serializable]
public class TaskDM : TAbstractBase, TBase, ILocalizedName {
	/// <summary>
	/// Looked up on every access, not cached: an id of "t1" queries the key "t1_name". The
	/// description below uses the "_description" suffix the same way.
	/// </summary>
	public string name{get{ return AppLocalization.instance.Get(id + "_name"); } }
	public string description{get{ return AppLocalization.instance.Get(id + "_description"); } }
	/// <summary>
	/// Counts the champion requirement entries and gives 0 when the array is null, so callers can
	/// use it without their own null check.
	/// </summary>
	public int reqSlots{ get{ return championReqs==null ? 0 : championReqs.Length; } }

	/// <summary>
	/// Neither Read nor Write touches this dictionary, so it is not carried through this class's
	/// Thrift serialization and must be filled by other code.
	/// </summary>
	public Dictionary<string,int> boxRewardAmounts;
	
	/// <summary>
	/// Backing store for progress, created lazily so a task that is never inspected never builds a
	/// TaskProgress.
	/// </summary>
	TaskProgress _progress;
	
	/// <summary>
	/// The first access builds a TaskProgress bound to this task, and every later access returns
	/// that same instance, so progress state lives as long as this object.
	/// </summary>
	public TaskProgress progress {
		get {
			if (_progress==null)
			{
				_progress = new TaskProgress(this);
			}
			return _progress;
		}
	}
	
	/// <summary>
	/// The order of checks matters. The prerequisite check comes first, so even a weekly task stays
	/// hidden until its prerequisite is complete. Weekly tasks then return true before the
	/// completion, world and special-window checks are reached.
	/// </summary>
	public bool canDisplay {
		get {
			if (!isPrerequisiteComplete)
				return false;
			if (taskType==TaskType.WEEKLY) // weekly tasks don't have completed states
				return true;
			
			// A completed task that still has box rewards waiting stays visible. It drops out of
			// view only once both conditions hold.
			if (progress.isComplete && progress.boxRewards.Count == 0)
			{
				return false; // complete and have no data
			}

			if (!isReqWorldUnlocked)
				return false;
			
			// For SPECIAL tasks, a start or end timestamp of 0 counts as unset and hides the task.
			// Read never assigns these timestamps, so they stay 0 until other code sets them.
			if (taskType==TaskType.SPECIAL)
			{
				long now = TimeUtility.ServerTs;
				// Example with start 1000 and end 2000: at now 500 the task is hidden, and at 1500
				// it is shown. At 2500 it is shown only if a task instance already exists, because
				// of the next check.
				if ((specialStartTs==0L)||(specialEndTs==0L)||(now<specialStartTs))
					return false;
				if ((progress.taskInstance==null)&&(now>specialEndTs))
					return false; // need to have started it first	
			}
			
			return true;
		}
	}
	
	
	/// <summary>
	/// Uses a strict less-than comparison, so a player whose rank equals minPlayerRank is unlocked.
	/// When minPlayerRank was never set it is 0.
	/// </summary>
	public bool isLocked {
		get {
			return UserProfileManager.instance.userProfile.playerRank<minPlayerRank;
		}
	}
	
	/// <summary>
	/// A null or empty prerequisite id means there is no prerequisite. Only the prerequisite's own
	/// completion is checked, not the prerequisites further up its chain.
	/// </summary>
	public bool isPrerequisiteComplete 
	{
		get 
		{
			if (string.IsNullOrEmpty(prerequisite_taskId)) return true;
			// Resolves the prerequisite through the shared current data model, so the result
			// depends on which task table is loaded at the time of the call.
			var prereqTaskDM = ClientDataModel.current.tasksDM.TryGetValue(this.prerequisite_taskId);
			if (prereqTaskDM==null)
			{
				// A dangling prerequisite reference is logged and treated as incomplete, which
				// makes canDisplay hide this task.
				Log.Warning("Task {0} requires the non existing task {1}", this.id, this.prerequisite_taskId);
				return false;
			}
			return prereqTaskDM.progress.isComplete;
		}
	}
	
	/// <summary>
	/// Only PLANETARY tasks depend on a world. Every other task type reports true here without any
	/// lookup.
	/// </summary>
	public bool isReqWorldUnlocked
	{
		get
		{
			if (taskType==TaskType.PLANETARY)
			{
				WorldDM world = ClientDataModel.current.worldsDM.TryGetValue(this.reqWorldId);
				if (world==null)
				{
					// An unknown world id is logged and treated as locked, so a PLANETARY task
					// with a bad reqWorldId is never displayed.
					Log.Warning("Task {0} requires the non existing planet {1}", this.id, this.reqWorldId);
					return false;
				}
				return MissionUtils.IsWorldUnlocked(world);
			}
			return true;
		}
	}

	// DataModel:
    public string id;
    /// <summary>
    /// currencyId, amount, baseChance and forceSide have no presence flag, so Write always emits
    /// them whether or not they were ever assigned.
    /// </summary>
    public string currencyId;
    public int amount;
    public float baseChance;
    public ForceSide forceSide;
    /// <summary>
    /// Read replaces this array with a new one sized from the incoming list. Write dereferences it,
    /// so it must be non-null when Write is called.
    /// </summary>
    public TaskChampionRequirementDM[] championReqs;

    /// <summary>
    /// Assigning through the property rather than the backing field also raises the matching
    /// __isset flag. That flag is what makes Write include the field, and the same pattern applies
    /// to every optional property below.
    /// </summary>
    private TaskType _taskType;
    public TaskType taskType
    {
        get
        {
            return _taskType;
        }
        set
        {
            this.__isset.taskType = true;
            this._taskType = value;
        }
    }
    private int _durationSeconds;
    public int durationSeconds
    {
        get
        {
            return _durationSeconds;
        }
        set
        {
            this.__isset.durationSeconds = true;
            this._durationSeconds = value;
        }
    }
    private int _coolDownSeconds;
    public int coolDownSeconds
    {
        get
        {
            return _coolDownSeconds;
        }
        set
        {
            this.__isset.coolDownSeconds = true;
            this._coolDownSeconds = value;
        }
    }
    private int _expirationSeconds;
    public int expirationSeconds
    {
        get
        {
            return _expirationSeconds;
        }
        set
        {
            this.__isset.expirationSeconds = true;
            this._expirationSeconds = value;
        }
    }
    private string _reqWorldId;
    public string reqWorldId
    {
        get
        {
            return _reqWorldId;
        }
        set
        {
            this.__isset.reqWorldId = true;
            this._reqWorldId = value;
        }
    }
    private int _minPlayerRank;
    public int minPlayerRank
    {
        get
        {
            return _minPlayerRank;
        }
        set
        {
            this.__isset.minPlayerRank = true;
            this._minPlayerRank = value;
        }
    }
    private string _prerequisite_taskId;
    public string prerequisite_taskId
    {
        get
        {
            return _prerequisite_taskId;
        }
        set
        {
            this.__isset.prerequisite_taskId = true;
            this._prerequisite_taskId = value;
        }
    }
    private string _specialStartDate;
    public string specialStartDate
    {
        get
        {
            return _specialStartDate;
        }
        set
        {
            this.__isset.specialStartDate = true;
            this._specialStartDate = value;
        }
    }
    private string _specialEndDate;
    public string specialEndDate
    {
        get
        {
            return _specialEndDate;
        }
        set
        {
            this.__isset.specialEndDate = true;
            this._specialEndDate = value;
        }
    }
    /// <summary>
    /// These timestamps are plain fields with no presence flag and no field ID, so they are never
    /// serialized. canDisplay compares them against TimeUtility.ServerTs.
    /// </summary>
    public long specialStartTs;
	public long specialEndTs;
    private string _guaranteed_RewardSetId;
    public string guaranteed_RewardSetId
    {
        get
        {
            return _guaranteed_RewardSetId;
        }
        set
        {
            this.__isset.guaranteed_RewardSetId = true;
            this._guaranteed_RewardSetId = value;
        }
    }
    private string _extra_RewardSetId;
    public string extra_RewardSetId
    {
        get
        {
            return _extra_RewardSetId;
        }
        set
        {
            this.__isset.extra_RewardSetId = true;
            this._extra_RewardSetId = value;
        }
    }
    private Faction _faction;
    public Faction faction
    {
        get
        {
            return _faction;
        }
        set
        {
            this.__isset.faction = true;
            this._faction = value;
        }
    }

    private string _boxKey;
    public string boxKey
    {
        get
        {
            return _boxKey;
        }
        set
        {
            this.__isset.boxKey = true;
            this._boxKey = value;
        }
    }
    
    /// <summary>
    /// Holds one flag per optional field, each false by default. A field counts as present only
    /// once its property setter has run, either in Read or in caller code.
    /// </summary>
    [Serializable]
    public struct Isset
    {
        public bool taskType;
        public bool durationSeconds;
        public bool coolDownSeconds;
        public bool expirationSeconds;
        public bool reqWorldId;
        public bool minPlayerRank;
        public bool prerequisite_taskId;
        public bool specialStartDate;
        public bool specialEndDate;
        public bool guaranteed_RewardSetId;
        public bool extra_RewardSetId;
        public bool faction;
        public bool boxKey;
    }

    /// <summary>
    /// Leaves every flag false, so a freshly built instance writes only the always-written fields.
    /// </summary>
    public TaskDM()
    {
    }

    /// <summary>
    /// Sets only the unflagged fields, so none of the optional fields are marked present until they
    /// are assigned through their properties.
    /// </summary>
    public TaskDM(string id, string currencyId, int amount, float baseChance, ForceSide forceSide, TaskChampionRequirementDM[] championReqs)
        : this(){
        this.id = id;
        this.currencyId = currencyId;
        this.amount = amount;
        this.baseChance = baseChance;
        this.forceSide = forceSide;
        this.championReqs = championReqs;
    }

    /// <summary>
    /// Reads fields until the Stop marker arrives. Fields may appear in any order, and a field that
    /// repeats overwrites the earlier value.
    /// </summary>
    public void Read(TProtocol iprot)
    {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
            field = iprot.ReadFieldBegin();
            if (field.Type == TType.Stop)
            { 
                break;
            }
            // An ID with no case here, such as 8 or anything above 20, falls through to default
            // and is skipped. This lets older readers ignore newer fields.
            switch (field.ID)
            {
                case 1:
                    // When the wire type does not match the expected type, the value is skipped
                    // and the member keeps whatever it held before. Its __isset flag is not raised
                    // either.
                    if (field.Type == TType.String) {
                        id = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 2:
                    if (field.Type == TType.I32) {
                        taskType = (TaskType)iprot.ReadI32();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 3:
                    if (field.Type == TType.String) {
                        currencyId = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 4:
                    if (field.Type == TType.I32) {
                        amount = iprot.ReadI32();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 5:
                    if (field.Type == TType.I32) {
                        durationSeconds = iprot.ReadI32();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 6:
                    if (field.Type == TType.I32) {
                        coolDownSeconds = iprot.ReadI32();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 7:
                    if (field.Type == TType.I32) {
                        expirationSeconds = iprot.ReadI32();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 9:
                    if (field.Type == TType.String) {
                        reqWorldId = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 10:
                    if (field.Type == TType.I32) {
                        minPlayerRank = iprot.ReadI32();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 11:
                    if (field.Type == TType.String) {
                        prerequisite_taskId = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 12:
                    if (field.Type == TType.String) {
                        specialStartDate = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 13:
                    if (field.Type == TType.String) {
                        specialEndDate = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 14:
                    // The double on the wire is narrowed to float. Write widens it back to double,
                    // so any precision beyond float is lost on a read-then-write round trip.
                    if (field.Type == TType.Double) {
                        baseChance = (float)iprot.ReadDouble();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 15:
                    if (field.Type == TType.String) {
                        guaranteed_RewardSetId = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 16:
                    if (field.Type == TType.String) {
                        extra_RewardSetId = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 17:
                    if (field.Type == TType.I32) {
                        forceSide = (ForceSide)iprot.ReadI32();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 18:
                    if (field.Type == TType.I32) {
                        faction = (Faction)iprot.ReadI32();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                case 19:
                    if (field.Type == TType.List) {
                        {
                            // The element type recorded in the list header is not checked. Every
                            // element is read as a TaskChampionRequirementDM struct, and the array
                            // length comes from the list count.
                            TList _list83 = iprot.ReadListBegin();
                            championReqs = new TaskChampionRequirementDM[_list83.Count];
                            for (int _i84 = 0; _i84 < _list83.Count; ++_i84)
                            {
                                championReqs[_i84] = new TaskChampionRequirementDM();
                                championReqs[_i84].Read(iprot);
                            }
                            iprot.ReadListEnd();
                        }
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;    
                case 20:
                    if (field.Type == TType.String) {
                        boxKey = iprot.ReadString();
                    } else { 
                        TProtocolUtil.Skip(iprot, field.Type);
                    }
                    break;
                default: 
                    TProtocolUtil.Skip(iprot, field.Type);
                    break;
            }
            // Called after every field, including skipped ones, so the protocol stays in step with
            // the field boundaries.
            iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
    }

    /// <summary>
    /// Fields are written in ascending ID order. The unflagged fields are always written, while the
    /// optional ones are written only when their flag is set.
    /// </summary>
    public void Write(TProtocol oprot)
    {
        TStruct struc = new TStruct("TaskDM");
        oprot.WriteStructBegin(struc);
        TField field = new TField();
        field.Name = "id";
        field.Type = TType.String;
        field.ID = 1;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(id);
        oprot.WriteFieldEnd();
        // An enum is written as its underlying int, matching the I32 cast that Read uses for IDs
        // 2, 17 and 18.
        if (__isset.taskType) {
            field.Name = "taskType";
            field.Type = TType.I32;
            field.ID = 2;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)taskType);
            oprot.WriteFieldEnd();
        }
        field.Name = "currencyId";
        field.Type = TType.String;
        field.ID = 3;
        oprot.WriteFieldBegin(field);
        oprot.WriteString(currencyId);
        oprot.WriteFieldEnd();
        field.Name = "amount";
        field.Type = TType.I32;
        field.ID = 4;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32(amount);
        oprot.WriteFieldEnd();
        if (__isset.durationSeconds) {
            field.Name = "durationSeconds";
            field.Type = TType.I32;
            field.ID = 5;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(durationSeconds);
            oprot.WriteFieldEnd();
        }
        if (__isset.coolDownSeconds) {
            field.Name = "coolDownSeconds";
            field.Type = TType.I32;
            field.ID = 6;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(coolDownSeconds);
            oprot.WriteFieldEnd();
        }
        if (__isset.expirationSeconds) {
            field.Name = "expirationSeconds";
            field.Type = TType.I32;
            field.ID = 7;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(expirationSeconds);
            oprot.WriteFieldEnd();
        }
        // Optional string fields need both a raised flag and a non-null value. A flagged null
        // string is therefore left out rather than written.
        if (reqWorldId != null && __isset.reqWorldId) {
            field.Name = "reqWorldId";
            field.Type = TType.String;
            field.ID = 9;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(reqWorldId);
            oprot.WriteFieldEnd();
        }
        if (__isset.minPlayerRank) {
            field.Name = "minPlayerRank";
            field.Type = TType.I32;
            field.ID = 10;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32(minPlayerRank);
            oprot.WriteFieldEnd();
        }
        if (prerequisite_taskId != null && __isset.prerequisite_taskId) {
            field.Name = "prerequisite_taskId";
            field.Type = TType.String;
            field.ID = 11;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(prerequisite_taskId);
            oprot.WriteFieldEnd();
        }
        if (specialStartDate != null && __isset.specialStartDate) {
            field.Name = "specialStartDate";
            field.Type = TType.String;
            field.ID = 12;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(specialStartDate);
            oprot.WriteFieldEnd();
        }
        if (specialEndDate != null && __isset.specialEndDate) {
            field.Name = "specialEndDate";
            field.Type = TType.String;
            field.ID = 13;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(specialEndDate);
            oprot.WriteFieldEnd();
        }
        field.Name = "baseChance";
        field.Type = TType.Double;
        field.ID = 14;
        oprot.WriteFieldBegin(field);
        oprot.WriteDouble(baseChance);
        oprot.WriteFieldEnd();
        if (guaranteed_RewardSetId != null && __isset.guaranteed_RewardSetId) {
            field.Name = "guaranteed_RewardSetId";
            field.Type = TType.String;
            field.ID = 15;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(guaranteed_RewardSetId);
            oprot.WriteFieldEnd();
        }
        if (extra_RewardSetId != null && __isset.extra_RewardSetId) {
            field.Name = "extra_RewardSetId";
            field.Type = TType.String;
            field.ID = 16;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(extra_RewardSetId);
            oprot.WriteFieldEnd();
        }
        field.Name = "forceSide";
        field.Type = TType.I32;
        field.ID = 17;
        oprot.WriteFieldBegin(field);
        oprot.WriteI32((int)forceSide);
        oprot.WriteFieldEnd();
        if (__isset.faction) {
            field.Name = "faction";
            field.Type = TType.I32;
            field.ID = 18;
            oprot.WriteFieldBegin(field);
            oprot.WriteI32((int)faction);
            oprot.WriteFieldEnd();
        }
        // The champion requirements are always written, even as an empty list. Each element
        // serializes itself through its own Write method.
        field.Name = "championReqs";
        field.Type = TType.List;
        field.ID = 19;
        oprot.WriteFieldBegin(field);
        {
            oprot.WriteListBegin(new TList(TType.Struct, championReqs.Length));
            foreach (TaskChampionRequirementDM _iter88 in championReqs)
            {
                _iter88.Write(oprot);
            }
            oprot.WriteListEnd();
        }
        oprot.WriteFieldEnd();
        if (boxKey != null && __isset.boxKey) {
            field.Name = "boxKey";
            field.Type = TType.String;
            field.ID = 20;
            oprot.WriteFieldBegin(field);
            oprot.WriteString(boxKey);
            oprot.WriteFieldEnd();
        }
        // The Stop marker ends the struct, and it is what makes Read's loop break out.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
    }

    /// <summary>
    /// Public so that callers can check or clear presence flags directly. Clearing a flag drops
    /// that field from the next Write even though the value is still stored.
    /// </summary>
    public Isset __isset;
}
