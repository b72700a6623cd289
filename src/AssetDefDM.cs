/*
 * Serializes the asset references of an effect with Thrift. Field ids 1 to 8 hold four name and
 * bundle id pairs, in the order self, target, location, init, and field 9 holds a list of
 * SoundAssetDM. Every field sits behind a property whose setter flags it in __isset. Read assigns
 * through those properties, so the flags record which fields arrived. Write walks the fields in id
 * order and emits each one that is flagged; string and list fields must also be non-null. The
 * sound list is rebuilt on every read, and each element reads and writes itself through its own
 * Read and Write.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The assets of an effect: the prefab shown on the caster (self), on the target and at the
/// location, the one shown when the effect starts (init), and the sounds it plays. An empty asset
/// name means no prefab at that place.
/// </summary>
[Serializable]
public class AssetDefDM : TAbstractBase, TBase
{
	/// <summary>
	/// Each name is paired with the bundle id right below it. The two are read and written as
	/// separate fields, so one can be present without the other.
	/// </summary>
	private string _selfAssetName;
	private int _selfBundleId;
	private string _targetAssetName;
	private int _targetBundleId;
	private string _locationAssetName;
	private int _locationBundleId;
	private string _initAssetName;
	private int _initBundleId;
	/// <summary>
	/// This is a List rather than an array, so its Count, not Length, goes into the Write header.
	/// </summary>
	private List<SoundAssetDM> _soundAssetList;

	/// <summary>
	/// Nine flags, one per field, all false in a new instance.
	/// </summary>
	public Isset __isset;

	public AssetDefDM()
	{
	}

	public string selfAssetName
	{
		get
		{
			return _selfAssetName;
		}
		set
		{
			__isset.selfAssetName = true;
			_selfAssetName = value;
		}
	}

	public int selfBundleId
	{
		get
		{
			return _selfBundleId;
		}
		set
		{
			__isset.selfBundleId = true;
			_selfBundleId = value;
		}
	}

	public string targetAssetName
	{
		get
		{
			return _targetAssetName;
		}
		set
		{
			__isset.targetAssetName = true;
			_targetAssetName = value;
		}
	}

	public int targetBundleId
	{
		get
		{
			return _targetBundleId;
		}
		set
		{
			__isset.targetBundleId = true;
			_targetBundleId = value;
		}
	}

	public string locationAssetName
	{
		get
		{
			return _locationAssetName;
		}
		set
		{
			__isset.locationAssetName = true;
			_locationAssetName = value;
		}
	}

	public int locationBundleId
	{
		get
		{
			return _locationBundleId;
		}
		set
		{
			__isset.locationBundleId = true;
			_locationBundleId = value;
		}
	}

	public string initAssetName
	{
		get
		{
			return _initAssetName;
		}
		set
		{
			__isset.initAssetName = true;
			_initAssetName = value;
		}
	}

	public int initBundleId
	{
		get
		{
			return _initBundleId;
		}
		set
		{
			__isset.initBundleId = true;
			_initBundleId = value;
		}
	}

	public List<SoundAssetDM> soundAssetList
	{
		get
		{
			return _soundAssetList;
		}
		set
		{
			__isset.soundAssetList = true;
			_soundAssetList = value;
		}
	}

	public void Read(TProtocol iprot)
	{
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
						// Assigned as received, so an empty string is stored and flagged like any
						// other name.
						selfAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						selfBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						targetAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						targetBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						locationAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						locationBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						initAssetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.I32)
					{
						initBundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 9:
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						// Built without a capacity and filled by Add. A header count of 0 still
						// yields an empty list that marks the field as set.
						List<SoundAssetDM> _coll4 = new List<SoundAssetDM>();
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							SoundAssetDM _elem3 = new SoundAssetDM();
							// Element i of the list is element i on the wire, so sound order
							// survives the round trip.
							_elem3.Read(iprot);
							_coll4.Add(_elem3);
						}
						iprot.ReadListEnd();
						// Replaces any previous list object instead of adding to it, so sounds
						// from an earlier Read are dropped.
						soundAssetList = _coll4;
					}
					else
					{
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

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("AssetDefDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// A name set to null through the property is flagged but still left out. Its bundle id is
		// checked separately and can still be written.
		if (selfAssetName != null && __isset.selfAssetName)
		{
			field.Name = "selfAssetName";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(selfAssetName);
			oprot.WriteFieldEnd();
		}
		// An int has no null to test, so presence rests on the flag alone, and a bundle id
		// explicitly set to 0 is written.
		if (__isset.selfBundleId)
		{
			field.Name = "selfBundleId";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(selfBundleId);
			oprot.WriteFieldEnd();
		}
		if (targetAssetName != null && __isset.targetAssetName)
		{
			field.Name = "targetAssetName";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(targetAssetName);
			oprot.WriteFieldEnd();
		}
		if (__isset.targetBundleId)
		{
			field.Name = "targetBundleId";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(targetBundleId);
			oprot.WriteFieldEnd();
		}
		if (locationAssetName != null && __isset.locationAssetName)
		{
			field.Name = "locationAssetName";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(locationAssetName);
			oprot.WriteFieldEnd();
		}
		if (__isset.locationBundleId)
		{
			field.Name = "locationBundleId";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(locationBundleId);
			oprot.WriteFieldEnd();
		}
		if (initAssetName != null && __isset.initAssetName)
		{
			field.Name = "initAssetName";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(initAssetName);
			oprot.WriteFieldEnd();
		}
		if (__isset.initBundleId)
		{
			field.Name = "initBundleId";
			field.Type = TType.I32;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(initBundleId);
			oprot.WriteFieldEnd();
		}
		// An empty, non-null list is written as a header with count 0.
		if (soundAssetList != null && __isset.soundAssetList)
		{
			field.Name = "soundAssetList";
			field.Type = TType.List;
			field.ID = 9;
			oprot.WriteFieldBegin(field);
			// The header declares Struct elements and the list's Count. For example, 2 sounds give
			// a header of 2 followed by two struct bodies.
			oprot.WriteListBegin(new TList(TType.Struct, soundAssetList.Count));
			foreach (SoundAssetDM _iter5 in soundAssetList)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool selfAssetName;
		public bool selfBundleId;
		public bool targetAssetName;
		public bool targetBundleId;
		public bool locationAssetName;
		public bool locationBundleId;
		public bool initAssetName;
		public bool initBundleId;
		public bool soundAssetList;
	}
}
