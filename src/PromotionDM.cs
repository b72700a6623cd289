/*
 * Holds one promotion's settings and carries them over a Thrift protocol. The id and assetName
 * setters raise flags in __isset, so Read marks each string as set whenever the wire carries it,
 * and Write sends a string only when its flag is raised and it is non-null. The six numeric fields
 * go out on every Write. Read and Write pair each member with the same field id and wire type,
 * from 1 to 8, so changing one side alone would make the other skip that field.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// An interstitial promotion: its asset, its priority (1 blocks all others), the champion levels it is for,
/// how many times it is shown and the server time (milliseconds) between two showings.
/// </summary>
[Serializable]
public class PromotionDM : TAbstractBase, TBase
{
	private string _id;
	private string _assetName;

	public int bundleId;
	public int priority;
	public int minLvl;
	public int maxLvl;
	public int maxTimes;
	public long frequency;

	/// <summary>
	/// Only the id and assetName setters change these flags; on a new instance both are false.
	/// </summary>
	public PromotionDM.Isset __isset;

	public PromotionDM()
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
			// Assigning null still raises the flag, yet Write leaves a null id out.
			__isset.id = true;
			_id = value;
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
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			// Stop ends the loop before ReadFieldEnd; it answers the WriteFieldStop that Write
			// emits last.
			if (field.Type == TType.Stop)
			{
				break;
			}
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
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						bundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						priority = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						minLvl = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						maxLvl = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						maxTimes = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					// frequency is the only 64-bit member, so an I32 sent under id 8 is skipped
					// and not widened.
					if (field.Type == TType.I64)
					{
						frequency = iprot.ReadI64();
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
		TStruct struc = new TStruct("PromotionDM");
		oprot.WriteStructBegin(struc);
		// This single TField is reused for every field, with Name, Type and ID overwritten before
		// each WriteFieldBegin.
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
		if (assetName != null && __isset.assetName)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		// Numbers are written even when zero, so a reader always gets all six back, e.g. priority
		// 0 arrives as 0, not absent.
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		field.Name = "priority";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(priority);
		oprot.WriteFieldEnd();
		field.Name = "minLvl";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(minLvl);
		oprot.WriteFieldEnd();
		field.Name = "maxLvl";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxLvl);
		oprot.WriteFieldEnd();
		field.Name = "maxTimes";
		field.Type = TType.I32;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxTimes);
		oprot.WriteFieldEnd();
		field.Name = "frequency";
		field.Type = TType.I64;
		field.ID = 8;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(frequency);
		oprot.WriteFieldEnd();
		// Read's loop ends on this marker.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// Only the two string members have flags; the numeric fields have none.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool assetName;
	}
}
