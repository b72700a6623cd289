/*
 * Holds three optional reward tuning values, each a Thrift field with its own Isset flag set by
 * its property setter. Read assigns through the properties, so a field present in the input is
 * flagged and will be written back. A field absent from the input stays unflagged and Write leaves
 * it out. Field IDs are 1, 4 and 6; any other ID is skipped.
 */
using System;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class RewardsGeneralConfigDM : TAbstractBase, TBase
{
	private float _championsXPMultiplier;

	private float _firstWinMultiplier;

	private int _firstWinResetLength;

	/// <summary>
	/// All flags start false, and no shown code clears one once its setter has run.
	/// </summary>
	public RewardsGeneralConfigDM.Isset __isset;

	public RewardsGeneralConfigDM()
	{
	}

	public float championsXPMultiplier
	{
		get
		{
			return this._championsXPMultiplier;
		}
		set
		{
			this.__isset.championsXPMultiplier = true;
			this._championsXPMultiplier = value;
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

	public int firstWinResetLength
	{
		get
		{
			return this._firstWinResetLength;
		}
		set
		{
			this.__isset.firstWinResetLength = true;
			this._firstWinResetLength = value;
		}
	}

	public void Read( TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField tfield = iprot.ReadFieldBegin();
			bool type = tfield.Type == TType.Stop;
			if (type)
			{
				break;
			}
			switch ( tfield.ID )
			{
				case 1:
					bool flag = tfield.Type == TType.Double;
					if (flag)
					{
						// The wire carries a double but the value is stored as a float, so
						// precision is lost. For example, 0.1 comes back as 0.1f, which Write then
						// sends as 0.10000000149011612.
						this.championsXPMultiplier = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 4:
					bool type2 = tfield.Type == TType.Double;
					if (type2)
					{
						this.firstWinMultiplier = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 6:
					bool type3 = tfield.Type == TType.I32;
					if (type3)
					{
						this.firstWinResetLength = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				default:
					TProtocolUtil.Skip(iprot, tfield.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write( TProtocol oprot)
	{
		TStruct struc = new TStruct("RewardsGeneralConfigDM");
		oprot.WriteStructBegin(struc);
		TField field = default(TField);
		// Each field is written only when its flag is set, whatever its value. An explicitly
		// assigned 0 is still sent, while a never-assigned field is not.
		bool flag = this.__isset.championsXPMultiplier;
		if (flag)
		{
			field.Name = "championsXPMultiplier";
			field.Type = TType.Double;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble((double)this.championsXPMultiplier);
			oprot.WriteFieldEnd();
		}
		bool flag2 = this.__isset.firstWinMultiplier;
		if (flag2)
		{
			field.Name = "firstWinMultiplier";
			field.Type = TType.Double;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			// The float widens to double implicitly here, exactly as the explicit cast on
			// championsXPMultiplier does.
			oprot.WriteDouble(this.firstWinMultiplier);
			oprot.WriteFieldEnd();
		}
		bool flag3 = this.__isset.firstWinResetLength;
		if (flag3)
		{
			field.Name = "firstWinResetLength";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.firstWinResetLength);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool championsXPMultiplier;

		public bool firstWinMultiplier;

		public bool firstWinResetLength;
	}
}
