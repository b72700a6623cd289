/*
 * Encodes one revive option as a Thrift struct with seven field ids. The five numeric members are
 * plain public fields: Read sets them when they are present, and Write always writes them.
 * currencyId and skillId go through setters that flag them in __isset, and they are written only
 * when flagged and non-null. So a decoded option that is written again carries every numeric
 * field, with 0 for any that was absent.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// One revive the player may buy after losing a mission, in sortIndex order: its price, the time to
/// decide, and what it restores.
/// </summary>
[Serializable]
public class MissionReviveDM : TAbstractBase, TBase
{
	private string _currencyId;
	private string _skillId;

	/// <summary>
	/// These fields have no flag. When one is missing from the input it keeps its default 0, or its
	/// value from before Read, and Write sends that the same way as a real 0.
	/// </summary>
	public int sortIndex;
	public int price;
	public int countdownTime;
	public int defensePoints;
	/// <summary>
	/// Sent as a double on the wire but stored as a float, so a value that is read and written
	/// again may differ slightly from what arrived.
	/// </summary>
	public float hpRestorePercentage;

	public MissionReviveDM.Isset __isset;

	public MissionReviveDM()
	{
	}

	public string currencyId
	{
		get
		{
			return _currencyId;
		}
		set
		{
			__isset.currencyId = true;
			_currencyId = value;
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
					if (field.Type == TType.I32)
					{
						sortIndex = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						currencyId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						price = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						countdownTime = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						defensePoints = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Double)
					{
						// The double is narrowed to a float here, and a value beyond float range
						// becomes infinity.
						hpRestorePercentage = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						skillId = iprot.ReadString();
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
		TStruct struc = new TStruct("MissionReviveDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "sortIndex";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(sortIndex);
		oprot.WriteFieldEnd();
		// currencyId and skillId are the only members that can be left out, and only when they are
		// unset or null.
		if (currencyId != null && __isset.currencyId)
		{
			field.Name = "currencyId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(currencyId);
			oprot.WriteFieldEnd();
		}
		field.Name = "price";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(price);
		oprot.WriteFieldEnd();
		field.Name = "countdownTime";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(countdownTime);
		oprot.WriteFieldEnd();
		field.Name = "defensePoints";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(defensePoints);
		oprot.WriteFieldEnd();
		field.Name = "hpRestorePercentage";
		field.Type = TType.Double;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		// Widening the float to a double is exact, but it can show digits the sender never sent;
		// for example, 0.1f becomes 0.10000000149011612.
		oprot.WriteDouble(hpRestorePercentage);
		oprot.WriteFieldEnd();
		if (skillId != null && __isset.skillId)
		{
			field.Name = "skillId";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(skillId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool currencyId;
		public bool skillId;
	}
}
