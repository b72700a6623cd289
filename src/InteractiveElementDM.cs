/*
 * Maps one interactive map element to and from the Thrift wire format, using field ids 1 to 8. The
 * three string members go through properties that raise a matching flag in __isset, and Write
 * checks that flag and null before emitting each one. The numeric and enum members have no flag.
 * Read assigns through the same properties, so any string it reads is flagged and goes out again
 * on the next Write. Read clears nothing first, so fields absent from the input keep the values
 * they had.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// An element of the map the player can interact with: how it is triggered, the skill it fires, how many
/// taps or seconds it takes (amount), how many times it works (loopTimes, 0 for always) and its reload
/// time.
/// </summary>
[Serializable]
public class InteractiveElementDM : TAbstractBase, TBase
{
	/// <summary>
	/// Backing fields for the flagged members; assign them only through their properties, or Write
	/// will not see the flag.
	/// </summary>
	private string _id;
	private string _assetName;
	private string _skillId;

	public int bundleId;
	public InteractiveElementTrigger interactiveElementTrigger;
	public int amount;
	public int loopTimes;
	public float timeToReload;

	/// <summary>
	/// All flags start false, so a new instance writes none of the three strings until each one is
	/// assigned.
	/// </summary>
	public InteractiveElementDM.Isset __isset;

	public InteractiveElementDM()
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
			// The flag is raised even when the value is null; Write's null check is what keeps a
			// null from being written.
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

	public string skillId
	{
		get
		{
			return _skillId;
		}
		set
		{
			__isset.skillId = true;
			_skillId = value;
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
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						// Assigning through the property raises the flag, so a value read here is
						// written back on a round trip.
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
						// The int from the wire is cast to the enum as it is, with no range check.
						interactiveElementTrigger = (InteractiveElementTrigger)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						skillId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						amount = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						loopTimes = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.Double)
					{
						// The wire carries a double that is narrowed to float here, so a Read then
						// Write round trip can change the value in its last digits.
						timeToReload = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("InteractiveElementDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every field, and each block sets Name, Type and ID before
		// WriteFieldBegin.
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
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		field.Name = "interactiveElementTrigger";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		// The enum goes out as its underlying int, which is the form case 4 of Read expects.
		oprot.WriteI32((int)interactiveElementTrigger);
		oprot.WriteFieldEnd();
		if (skillId != null && __isset.skillId)
		{
			field.Name = "skillId";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(skillId);
			oprot.WriteFieldEnd();
		}
		field.Name = "amount";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(amount);
		oprot.WriteFieldEnd();
		field.Name = "loopTimes";
		field.Type = TType.I32;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(loopTimes);
		oprot.WriteFieldEnd();
		field.Name = "timeToReload";
		field.Type = TType.Double;
		field.ID = 8;
		oprot.WriteFieldBegin(field);
		// The float is widened to double here to match the wire type that Read expects for field
		// 8.
		oprot.WriteDouble(timeToReload);
		oprot.WriteFieldEnd();
		// The Stop marker ends the field list and is what makes Read leave its loop.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	/// <summary>
	/// The flags live in a serializable struct so they are kept with the object under .NET
	/// serialization.
	/// </summary>
	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool assetName;
		public bool skillId;
	}
}
