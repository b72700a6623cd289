/*
 * Serializes a relic's definition: its id, type, rarity, a list of RelicChunkDM stat changes, a
 * required player rank, an asset name and a bundle id. String and list members sit behind
 * properties whose setters raise __isset flags. The enum and int members are plain fields. Read
 * accepts ids 1 to 4 and 6 to 8, and Write emits them in that same ascending order. The localized
 * name and description are not stored; they are looked up from the id on each access.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A relic: its type and rarity, the stat changes it gives (relicChunks), the tower level and player rank
/// it needs, and its asset.
/// </summary>
[Serializable]
public class RelicDM : TAbstractBase, TBase
{
	/// <summary>
	/// These backing fields are reached only through properties, so every assignment, including one
	/// made by Read, raises the matching __isset flag that Write checks.
	/// </summary>
	private string _id;
	private RelicChunkDM[] _relicChunks;
	private string _assetName;

	/// <summary>
	/// These have no flags, so when a field is absent from the input they keep their defaults: 0,
	/// or the enum member numbered 0.
	/// </summary>
	public RelicType relicType;
	public RelicRarity relicRarity;
	public int playerRankRequirement;
	public int bundleId;

	public RelicDM.Isset __isset;

	public RelicDM()
	{
	}

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			__isset.id = true;
			_id = value;
		}
	}

	public RelicChunkDM[] relicChunks
	{
		get
		{
			return _relicChunks;
		}
		set
		{
			__isset.relicChunks = true;
			_relicChunks = value;
		}
	}

	public string assetName
	{
		get
		{
			return _assetName;
		}
		set
		{
			__isset.assetName = true;
			_assetName = value;
		}
	}

	/// <summary>
	/// The lookup key is the id followed by "_name", computed on every get and never serialized.
	/// </summary>
	public string name
	{
		get
		{
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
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
			// No case handles id 5, so a field with that id goes to the default branch and is
			// skipped.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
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
						// The enum is cast straight from the wire int with no range check, so an
						// unknown number is kept as it is.
						relicType = (RelicType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						relicRarity = (RelicRarity)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.List)
					{
						// The array is sized from the list header's count, and each element is
						// filled in order by its own RelicChunkDM.Read. The member is assigned
						// only after ReadListEnd, so if reading stops partway through the list,
						// relicChunks keeps its earlier value. A list of zero elements gives an
						// empty array rather than null.
						TList _list2 = iprot.ReadListBegin();
						RelicChunkDM[] _v1 = new RelicChunkDM[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							RelicChunkDM _elem4 = new RelicChunkDM();
							_elem4.Read(iprot);
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						relicChunks = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						playerRankRequirement = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.I32)
					{
						bundleId = iprot.ReadI32();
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

	/// <summary>
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("RelicDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		field.Name = "relicType";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)relicType);
		oprot.WriteFieldEnd();
		field.Name = "relicRarity";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)relicRarity);
		oprot.WriteFieldEnd();
		if (relicChunks != null && __isset.relicChunks)
		{
			field.Name = "relicChunks";
			field.Type = TType.List;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			// The header records Struct as the element type and relicChunks.Length as the count,
			// which Read on the other side uses to size its array.
			oprot.WriteListBegin(new TList(TType.Struct, relicChunks.Length));
			foreach (RelicChunkDM _iter5 in relicChunks)
			{
				_iter5.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		// Id 6 comes right after 4 because no field 5 is written, matching the gap in Read.
		field.Name = "playerRankRequirement";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(playerRankRequirement);
		oprot.WriteFieldEnd();
		if (assetName != null && __isset.assetName)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 8;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool relicChunks;
		public bool assetName;
	}
}
