/*
 * Carries one day's ranking, points and bracket as a Thrift struct. Setters raise __isset flags,
 * Read fills fields by ids 1 to 4 and skips any other, and Write emits only the flagged fields in
 * id order.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The player's result on one day of a challenge event.
/// </summary>
[Serializable]
public class ChallengeHistoricalResult : TAbstractBase, TBase
{
	private string _dayId;
	private int _ranking;
	private int _points;
	private Bracket _bracket;

	/// <summary>
	/// Read assigns through the setters, so it raises these flags too, and a result read from the
	/// wire writes back exactly the fields it carried.
	/// </summary>
	public Isset __isset;

	public ChallengeHistoricalResult()
	{
	}

	public string dayId
	{
		get
		{
			return this._dayId;
		}
		set
		{
			this.__isset.dayId = true;
			this._dayId = value;
		}
	}

	public int ranking
	{
		get
		{
			return this._ranking;
		}
		set
		{
			this.__isset.ranking = true;
			this._ranking = value;
		}
	}

	public int points
	{
		get
		{
			return this._points;
		}
		set
		{
			this.__isset.points = true;
			this._points = value;
		}
	}

	public Bracket bracket
	{
		get
		{
			return this._bracket;
		}
		set
		{
			this.__isset.bracket = true;
			this._bracket = value;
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
						this.dayId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						this.ranking = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						this.points = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						// The I32 is cast to Bracket without a check, so a number with no named
						// Bracket value is kept as it is and written back unchanged.
						this.bracket = (Bracket)iprot.ReadI32();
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
		TStruct struc = new TStruct("ChallengeHistoricalResult");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// dayId is the only reference field, so it alone also needs a non-null value to be
		// written.
		if (this.dayId != null && this.__isset.dayId)
		{
			field.Name = "dayId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.dayId);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.ranking)
		{
			field.Name = "ranking";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.ranking);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.points)
		{
			field.Name = "points";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.points);
			oprot.WriteFieldEnd();
		}
		// bracket goes out as its underlying integer, the inverse of the cast in Read.
		if (this.__isset.bracket)
		{
			field.Name = "bracket";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.bracket);
			oprot.WriteFieldEnd();
		}
		// The Stop marker ends the struct, and Read's loop relies on it to know the fields are
		// over.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool dayId;
		public bool ranking;
		public bool points;
		public bool bracket;
	}
}
