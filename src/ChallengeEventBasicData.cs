/*
 * Holds the event state as a Thrift struct: each setter raises its __isset flag, Read fills the
 * fields by their numeric ids from a protocol stream, and Write sends back only the flagged fields
 * in id order. A struct read and then written again carries the same fields it received. Fields
 * with an unknown id or an unexpected wire type are skipped instead of failing the read.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The player's state in the running challenge event: the day, the bracket (a Bracket value), the
/// challenge offered for each difficulty and the frenzy running until frenzyEndTs.
/// </summary>
[Serializable]
public class ChallengeEventBasicData : TAbstractBase, TBase
{
	private string _dayId;
	private int _currentBracket;
	private Dictionary<ChallengeDifficulty, string> _currentChallenges;
	private long _frenzyEndTs;
	private float _frenzyMultiplier;

	/// <summary>
	/// Each setter raises one flag here, including the setters Read calls. Write emits a field only
	/// when its flag is set, so a field never assigned is left out even though it holds null or 0.
	/// </summary>
	public Isset __isset;

	public ChallengeEventBasicData()
	{
	}

	public string dayId
	{
		get
		{
			return _dayId;
		}
		set
		{
			__isset.dayId = true;
			_dayId = value;
		}
	}

	public int currentBracket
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

	public Dictionary<ChallengeDifficulty, string> currentChallenges
	{
		get
		{
			return _currentChallenges;
		}
		set
		{
			__isset.currentChallenges = true;
			_currentChallenges = value;
		}
	}

	public long frenzyEndTs
	{
		get
		{
			return _frenzyEndTs;
		}
		set
		{
			__isset.frenzyEndTs = true;
			_frenzyEndTs = value;
		}
	}

	public float frenzyMultiplier
	{
		get
		{
			return _frenzyMultiplier;
		}
		set
		{
			__isset.frenzyMultiplier = true;
			_frenzyMultiplier = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Fields may come in any order. The loop ends only on the Stop marker, and ReadFieldEnd
		// follows every field, whether it was read or skipped.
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
						dayId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						currentBracket = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.Map)
					{
						TMap _map1 = iprot.ReadMapBegin();
						// Keys arrive as I32 and are cast to ChallengeDifficulty with no range
						// check. A repeated key overwrites the earlier value through the indexer,
						// so the last one wins.
						Dictionary<ChallengeDifficulty, string> _coll5 = new Dictionary<ChallengeDifficulty, string>();
						for (int _i2 = 0; _i2 < _map1.Count; ++_i2)
						{
							ChallengeDifficulty _key3 = (ChallengeDifficulty)iprot.ReadI32();
							string _val4 = iprot.ReadString();
							_coll5[_key3] = _val4;
						}
						iprot.ReadMapEnd();
						currentChallenges = _coll5;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I64)
					{
						frenzyEndTs = iprot.ReadI64();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Double)
					{
						// The value is sent as a double and narrowed to float here, and Write
						// widens it back, so a value such as 1.1 comes back as about 1.10000002.
						frenzyMultiplier = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("ChallengeEventBasicData");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Reference fields need both a value and their flag, so a dayId set to null is flagged yet
		// left out.
		if (dayId != null && __isset.dayId)
		{
			field.Name = "dayId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(dayId);
			oprot.WriteFieldEnd();
		}
		if (__isset.currentBracket)
		{
			field.Name = "currentBracket";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(currentBracket);
			oprot.WriteFieldEnd();
		}
		if (currentChallenges != null && __isset.currentChallenges)
		{
			field.Name = "currentChallenges";
			field.Type = TType.Map;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			// The map header declares I32 keys and string values, the types Read expects for field
			// 3.
			oprot.WriteMapBegin(new TMap(TType.I32, TType.String, currentChallenges.Count));
			foreach (KeyValuePair<ChallengeDifficulty, string> _iter6 in currentChallenges)
			{
				oprot.WriteI32((int)_iter6.Key);
				oprot.WriteString(_iter6.Value);
			}
			oprot.WriteMapEnd();
			oprot.WriteFieldEnd();
		}
		// Value fields depend on the flag alone, so a frenzyEndTs set to 0 is still written.
		if (__isset.frenzyEndTs)
		{
			field.Name = "frenzyEndTs";
			field.Type = TType.I64;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(frenzyEndTs);
			oprot.WriteFieldEnd();
		}
		if (__isset.frenzyMultiplier)
		{
			field.Name = "frenzyMultiplier";
			field.Type = TType.Double;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(frenzyMultiplier);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool dayId;
		public bool currentBracket;
		public bool currentChallenges;
		public bool frenzyEndTs;
		public bool frenzyMultiplier;
	}
}
