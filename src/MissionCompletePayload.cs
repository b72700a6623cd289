/*
 * Carries the scored outcome of a finished mission as a Thrift struct: hero and tower points,
 * three float multipliers, a stored total and the roulette rewards. Each property setter raises
 * its matching flag in __isset. Read fills members through those setters as fields arrive, and
 * Write emits only the flagged ones, so a field never assigned is left off the wire rather than
 * sent as zero. The multipliers travel as doubles and are narrowed to float on read.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Points of a finished mission, its multipliers and the rewards of its roulette.
/// The total is the sum of the points multiplied by multi1, rounded up, then by multi2, rounded up.
/// </summary>
[Serializable]
public class MissionCompletePayload : TAbstractBase, TBase
{
	private int _heroPoints;
	private int _towerPoints;
	private float _multi1;
	private float _multi2;
	private float _firstWinMultiplier;
	private int _totalPoints;
	/// <summary>
	/// Stays null until field 7 is read or the property is set; Write skips it while it is null,
	/// even if its flag is raised.
	/// </summary>
	private RewardItem[] _rouletteRewards;

	/// <summary>
	/// Public, so callers can test or clear presence directly; clearing a flag drops that field
	/// from the next Write without touching its value.
	/// </summary>
	public Isset __isset;

	public MissionCompletePayload()
	{
	}

	public int heroPoints
	{
		get
		{
			return this._heroPoints;
		}
		set
		{
			this.__isset.heroPoints = true;
			this._heroPoints = value;
		}
	}

	public int towerPoints
	{
		get
		{
			return this._towerPoints;
		}
		set
		{
			this.__isset.towerPoints = true;
			this._towerPoints = value;
		}
	}

	public float multi1
	{
		get
		{
			return this._multi1;
		}
		set
		{
			this.__isset.multi1 = true;
			this._multi1 = value;
		}
	}

	public float multi2
	{
		get
		{
			return this._multi2;
		}
		set
		{
			this.__isset.multi2 = true;
			this._multi2 = value;
		}
	}

	public float firstWinMultiplier
	{
		get
		{
			return this._firstWinMultiplier;
		}
		set
		{
			this.__isset.firstWinMultiplier = true;
			this._firstWinMultiplier = value;
		}
	}

	public int totalPoints
	{
		get
		{
			return this._totalPoints;
		}
		set
		{
			this.__isset.totalPoints = true;
			this._totalPoints = value;
		}
	}

	public RewardItem[] rouletteRewards
	{
		get
		{
			return this._rouletteRewards;
		}
		set
		{
			this.__isset.rouletteRewards = true;
			this._rouletteRewards = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			// The Stop marker is the only way out of this loop.
			if (field.Type == TType.Stop)
			{
				break;
			}
			// Fields are matched by numeric ID, not by name, and may arrive in any order. A field
			// missing from the stream keeps the value and flag it had before this call.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.I32)
					{
						this.heroPoints = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						this.towerPoints = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.Double)
					{
						// The wire value is a double and the cast to float drops precision, so a
						// value written back by Write may differ in its last digits from what was
						// received.
						this.multi1 = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Double)
					{
						this.multi2 = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Double)
					{
						this.firstWinMultiplier = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						this.totalPoints = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.List)
					{
						RewardItem[] value;
						TList _list1 = iprot.ReadListBegin();
						// The array is sized from the count in the list header and filled slot by
						// slot, so its length always equals that count.
						value = new RewardItem[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							RewardItem _elem3;
							_elem3 = new RewardItem();
							_elem3.Read(iprot);
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// Assigned only after the whole list is read, so the property never holds
						// a partly filled array.
						this.rouletteRewards = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Unknown IDs are skipped whole, which keeps the stream aligned for the fields
				// after them.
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
		TStruct struc = new TStruct("MissionCompletePayload");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every field; each block overwrites its name, type and ID before
		// WriteFieldBegin.
		TField field = new TField();
		if (this.__isset.heroPoints)
		{
			field.Name = "heroPoints";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.heroPoints);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.towerPoints)
		{
			field.Name = "towerPoints";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.towerPoints);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.multi1)
		{
			field.Name = "multi1";
			field.Type = TType.Double;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			// The float widens to double exactly, carrying its binary value: 0.1f goes out as
			// 0.100000001490116..., not as 0.1.
			oprot.WriteDouble(this.multi1);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.multi2)
		{
			field.Name = "multi2";
			field.Type = TType.Double;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(this.multi2);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.firstWinMultiplier)
		{
			field.Name = "firstWinMultiplier";
			field.Type = TType.Double;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(this.firstWinMultiplier);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.totalPoints)
		{
			field.Name = "totalPoints";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.totalPoints);
			oprot.WriteFieldEnd();
		}
		// Reference fields need both a non-null value and a raised flag; assigning null through
		// the setter raises the flag but still writes nothing.
		if (this.rouletteRewards != null && this.__isset.rouletteRewards)
		{
			field.Name = "rouletteRewards";
			field.Type = TType.List;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			// The list header carries the element type and the array length, which Read uses to
			// size its array.
			oprot.WriteListBegin(new TList(TType.Struct, this.rouletteRewards.Length));
			foreach (RewardItem _iter4 in this.rouletteRewards)
			{
				_iter4.Write(oprot);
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
		public bool heroPoints;
		public bool towerPoints;
		public bool multi1;
		public bool multi2;
		public bool firstWinMultiplier;
		public bool totalPoints;
		public bool rouletteRewards;
	}
}
