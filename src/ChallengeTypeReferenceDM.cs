/*
 * Carries a rule id (field 1, string) and its ChallengeType (field 2, sent as an i32) through a
 * Thrift protocol. The property setters record in __isset which fields hold a value. Read fills
 * fields through those setters, and Write sends only recorded fields, so a struct that is read and
 * written back keeps the known fields it read.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A challenge's reference to one of its rules, by the rule's id and kind.
/// </summary>
[Serializable]
public class ChallengeTypeReferenceDM : TAbstractBase, TBase
{
	private string _challengeTypeId;
	private ChallengeType _challengeType;

	/// <summary>
	/// Starts all false. Only the property setters turn a flag on, and nothing here turns one off.
	/// </summary>
	public Isset __isset;

	public ChallengeTypeReferenceDM()
	{
	}

	public string challengeTypeId
	{
		get
		{
			return _challengeTypeId;
		}
		set
		{
			__isset.challengeTypeId = true;
			_challengeTypeId = value;
		}
	}

	public ChallengeType challengeType
	{
		get
		{
			return _challengeType;
		}
		set
		{
			__isset.challengeType = true;
			_challengeType = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			// A Stop field ends the struct. Fields may arrive in any order before it.
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						challengeTypeId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						// The i32 is cast straight to the enum, so a value with no named member is
						// kept as a number.
						challengeType = (ChallengeType)iprot.ReadI32();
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
		TStruct struc = new TStruct("ChallengeTypeReferenceDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (challengeTypeId != null && __isset.challengeTypeId)
		{
			field.Name = "challengeTypeId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(challengeTypeId);
			oprot.WriteFieldEnd();
		}
		if (__isset.challengeType)
		{
			field.Name = "challengeType";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)challengeType);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool challengeTypeId;
		public bool challengeType;
	}
}
