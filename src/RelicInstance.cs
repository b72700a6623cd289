/*
 * Holds one owned relic: a Thrift struct whose id, relicId, levelRequirement and lastUpdatedTs go
 * over the wire, alongside client-side fields (relicDM, owner, currentSide, equipped) that Read
 * and Write never touch. Read fills the wire fields. Write emits them in ID order, and sends id
 * only when it has been assigned. The equipped setter and ownerName both work off the owner
 * string.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class RelicInstance : TAbstractBase, TBase
{
	private string _id;

	public string relicId;

	public int levelRequirement;

	public long lastUpdatedTs;

	public RelicInstance.Isset __isset;

	public RelicDM relicDM;

	public string owner;

	public ForceSide currentSide;

	private bool _equipped;

	public RelicInstance()
	{
	}

	public RelicInstance(string relicId, int levelRequirement, long lastUpdatedTs) : this()
	{
		this.relicId = relicId;
		this.levelRequirement = levelRequirement;
		this.lastUpdatedTs = lastUpdatedTs;
	}

	public string id
	{
		get
		{
			return this._id;
		}
		set
		{
			this.__isset.id = true;
			this._id = value;
		}
	}

	/// <summary>
	/// Any ID other than 1, 2, 3 and 5 is skipped, and so is a known ID with the wrong type. Fields
	/// absent from the input keep their current values.
	/// </summary>
	public void Read( TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField tfield = iprot.ReadFieldBegin();
			bool type = tfield.Type == TType.Stop;
			if (type)
			{
				break;
			}
			switch ( tfield.ID )
			{
				case 1:
					bool flag = tfield.Type == TType.String;
					if (flag)
					{
						this.id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 2:
					bool flag2 = tfield.Type == TType.String;
					if (flag2)
					{
						this.relicId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 3:
					bool flag3 = tfield.Type == TType.I32;
					if (flag3)
					{
						this.levelRequirement = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 5:
					bool flag4 = tfield.Type == TType.I64;
					if (flag4)
					{
						this.lastUpdatedTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				default:
					TProtocolUtil.Skip(iprot, tfield.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write( TProtocol oprot)
	{
		TStruct struc = new TStruct("RelicInstance");
		oprot.WriteStructBegin(struc);
		TField field = default(TField);
		// id is left out unless it is non-null and flagged by its setter; the other three fields
		// are always written.
		bool flag = this.id != null && this.__isset.id;
		if (flag)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.id);
			oprot.WriteFieldEnd();
		}
		field.Name = "relicId";
		field.Type = TType.String;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.relicId);
		oprot.WriteFieldEnd();
		field.Name = "levelRequirement";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(this.levelRequirement);
		oprot.WriteFieldEnd();
		field.Name = "lastUpdatedTs";
		field.Type = TType.I64;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(this.lastUpdatedTs);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	public bool equipped
    {
		get
        {
			return this._equipped;
        }
        // Setting false clears owner to empty and currentSide to NONE. Setting true changes
        // neither, so owner must be assigned on its own.
        set
        {
			this._equipped = value;
			if (!this._equipped)
            {
				this.owner = string.Empty;
				this.currentSide = ForceSide.NONE;
            }
        }
    }

	public string ownerName
    {
        // Yields the tower's baseName only when owner is non-empty, the relic is of TOWER type,
        // and owner is a key in the current towersDM; anything else gives an empty string. relicDM
        // must be set whenever owner is non-empty.
        get
        {
			if (string.IsNullOrEmpty(this.owner))
				return string.Empty;
			TowerDM tower;
			if (this.relicDM.relicType == RelicType.TOWER && ClientDataModel.current.towersDM.TryGetValue(this.owner, out tower))
				return tower.baseName;
			return string.Empty;
        }
    }

	/// <summary>
	/// After equipped is set false, owner is empty, so only an empty characterId matches.
	/// </summary>
	public bool IsEquippedBy( string characterId)
	{
		return string.Equals(this.owner, characterId);
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
	}
}
