/*
 * Describes an arena map as an AssetDM with extra optional fields and moves it to and from a
 * protocol stream. Ids 1 to 3 fill the inherited id, bundleId and assetName, which have no isset
 * flags here. Ids 4 to 13 go through properties that raise flags in __isset, and Write sends only
 * the flagged ones, strings only when they are also non-null. The name and description getters
 * build localization keys from id.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// An arena map: the mission map (asset), its preview, its music and the decoration of its towers,
/// the side and faction it is played with, the world it belongs to and the bracket it is played in.
/// </summary>
[Serializable]
public class ArenaDM : AssetDM, TAbstractBase, TBase
{
	/// <summary>
	/// The three enum fields travel as I32. The cast in Read accepts any integer, so a number with
	/// no named member is stored as it is.
	/// </summary>
	private ForceSide _forceSide;
	private Faction _faction;
	private Bracket _currentBracket;
	private string _worldId;
	private string _previewAssetName;
	private int _previewBundleId;
	private string _bgmAssetName;
	private int _bgmBundleId;
	private string _towerDecorationAssetName;
	private int _towerDecorationBundleId;

	/// <summary>
	/// Flags cover only the fields declared in this class; the inherited ones have none.
	/// </summary>
	public Isset __isset;

	public ArenaDM()
	{
	}

	public ForceSide forceSide
	{
		get
		{
			return _forceSide;
		}
		set
		{
			// Like every setter here, this raises the flag on any assignment, including the enum's
			// zero value.
			__isset.forceSide = true;
			_forceSide = value;
		}
	}

	public Faction faction
	{
		get
		{
			return _faction;
		}
		set
		{
			__isset.faction = true;
			_faction = value;
		}
	}

	public Bracket currentBracket
	{
		get
		{
			return _currentBracket;
		}
		set
		{
			__isset.currentBracket = true;
			_currentBracket = value;
		}
	}

	public string worldId
	{
		get
		{
			return _worldId;
		}
		set
		{
			__isset.worldId = true;
			_worldId = value;
		}
	}

	public string previewAssetName
	{
		get
		{
			return _previewAssetName;
		}
		set
		{
			__isset.previewAssetName = true;
			_previewAssetName = value;
		}
	}

	public int previewBundleId
	{
		get
		{
			return _previewBundleId;
		}
		set
		{
			__isset.previewBundleId = true;
			_previewBundleId = value;
		}
	}

	public string bgmAssetName
	{
		get
		{
			return _bgmAssetName;
		}
		set
		{
			__isset.bgmAssetName = true;
			_bgmAssetName = value;
		}
	}

	public int bgmBundleId
	{
		get
		{
			return _bgmBundleId;
		}
		set
		{
			__isset.bgmBundleId = true;
			_bgmBundleId = value;
		}
	}

	public string towerDecorationAssetName
	{
		get
		{
			return _towerDecorationAssetName;
		}
		set
		{
			__isset.towerDecorationAssetName = true;
			_towerDecorationAssetName = value;
		}
	}

	public int towerDecorationBundleId
	{
		get
		{
			return _towerDecorationBundleId;
		}
		set
		{
			__isset.towerDecorationBundleId = true;
			_towerDecorationBundleId = value;
		}
	}

	/// <summary>
	/// Localized through the id, like the other data classes: id "X" looks up "X_name".
	/// </summary>
	public string name
	{
		get
		{
			// If id is null the concatenation still yields the key "_name", since C# treats a null
			// string operand as empty.
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			// Same scheme with the suffix "_description". Both keys are rebuilt on every get, and
			// nothing is cached.
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	public void Read(TProtocol iprot)
	{
		// Read does not reset inherited members or flags first, so on a reused instance any field
		// the stream omits keeps its earlier value.
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						// Assigned to the inherited member directly, so no flag is raised. A wrong
						// wire type leaves the earlier id in place.
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						// If field 2 is absent, bundleId keeps its earlier value, and Write still
						// sends it.
						bundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						// An out-of-range number such as 99 becomes (ForceSide)99 rather than an
						// error, so code that switches on this enum can meet unnamed values.
						forceSide = (ForceSide)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						faction = (Faction)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						// Bracket takes the same unchecked cast as forceSide and faction.
						currentBracket = (Bracket)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						worldId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.String)
					{
						previewAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.I32)
					{
						previewBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 10:
					if (field.Type == TType.String)
					{
						bgmAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 11:
					if (field.Type == TType.I32)
					{
						bgmBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 12:
					if (field.Type == TType.String)
					{
						towerDecorationAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 13:
					if (field.Type == TType.I32)
					{
						towerDecorationBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Unknown ids, including any beyond 13, are skipped so the stream stays aligned on
				// the next header.
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("ArenaDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// With no flag to consult, a null id is simply left out; the same holds for assetName.
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		// bundleId has no guard at all, so field 2 is present in every write, as 0 if it was never
		// assigned.
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		if (assetName != null)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		// From id 4 on, value fields test only their flag and string fields test both flag and
		// non-null, as in ArenaControlVarsDM.
		if (__isset.forceSide)
		{
			field.Name = "forceSide";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			// The enum is written as its underlying integer, the inverse of the cast in Read.
			oprot.WriteI32((int)forceSide);
			oprot.WriteFieldEnd();
		}
		if (__isset.faction)
		{
			field.Name = "faction";
			field.Type = TType.I32;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)faction);
			oprot.WriteFieldEnd();
		}
		if (__isset.currentBracket)
		{
			field.Name = "currentBracket";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)currentBracket);
			oprot.WriteFieldEnd();
		}
		if (worldId != null && __isset.worldId)
		{
			field.Name = "worldId";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(worldId);
			oprot.WriteFieldEnd();
		}
		if (previewAssetName != null && __isset.previewAssetName)
		{
			field.Name = "previewAssetName";
			field.Type = TType.String;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(previewAssetName);
			oprot.WriteFieldEnd();
		}
		if (__isset.previewBundleId)
		{
			field.Name = "previewBundleId";
			field.Type = TType.I32;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(previewBundleId);
			oprot.WriteFieldEnd();
		}
		if (bgmAssetName != null && __isset.bgmAssetName)
		{
			field.Name = "bgmAssetName";
			field.Type = TType.String;
			field.ID = 10;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(bgmAssetName);
			oprot.WriteFieldEnd();
		}
		if (__isset.bgmBundleId)
		{
			field.Name = "bgmBundleId";
			field.Type = TType.I32;
			field.ID = 11;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(bgmBundleId);
			oprot.WriteFieldEnd();
		}
		if (towerDecorationAssetName != null && __isset.towerDecorationAssetName)
		{
			field.Name = "towerDecorationAssetName";
			field.Type = TType.String;
			field.ID = 12;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerDecorationAssetName);
			oprot.WriteFieldEnd();
		}
		if (__isset.towerDecorationBundleId)
		{
			field.Name = "towerDecorationBundleId";
			field.Type = TType.I32;
			field.ID = 13;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(towerDecorationBundleId);
			oprot.WriteFieldEnd();
		}
		// The stop marker ends the reader's loop, so any new field block goes before it.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Ten flags, one per property declared in this class. A new property needs a flag here, a case
	/// in Read and a block in Write.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool forceSide;
		public bool faction;
		public bool currentBracket;
		public bool worldId;
		public bool previewAssetName;
		public bool previewBundleId;
		public bool bgmAssetName;
		public bool bgmBundleId;
		public bool towerDecorationAssetName;
		public bool towerDecorationBundleId;
	}
}
