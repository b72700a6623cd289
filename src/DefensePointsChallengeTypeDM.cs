/*
 * Serializes the challenge rule in two Thrift fields. ID 1 fills the id inherited from
 * ChallengeTypeDM, and ID 2 holds the defense points as an I32. Read skips any other ID or wire
 * type.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A challenge rule that replaces the mission's defense points.
/// </summary>
[Serializable]
public class DefensePointsChallengeTypeDM : ChallengeTypeDM, TAbstractBase, TBase
{
	private int _defensePoints;

	public Isset __isset;

	public DefensePointsChallengeTypeDM()
	{
	}

	public int defensePoints
	{
		get
		{
			return _defensePoints;
		}
		set
		{
			__isset.defensePoints = true;
			_defensePoints = value;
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
						defensePoints = iprot.ReadI32();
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
		TStruct struc = new TStruct("DefensePointsChallengeTypeDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// id has no flag in this class and is written whenever it is non-null.
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		// The flag tells an explicit 0 from an absent value: after defensePoints = 0 the field is
		// written, and with no assignment it is left out.
		if (__isset.defensePoints)
		{
			field.Name = "defensePoints";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(defensePoints);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool defensePoints;
	}
}
