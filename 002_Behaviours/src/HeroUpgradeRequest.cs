using System;
using Thrift.Protocol;

/// <summary>
/// Levels a hero up at once.
/// </summary>
[Serializable]
public class HeroUpgradeRequest : TAbstractBase, TBase
{
	private string _heroInstanceId;

	public Isset __isset;

	public HeroUpgradeRequest()
	{
	}

	public string heroInstanceId
	{
		get
		{
			return this._heroInstanceId;
		}
		set
		{
			this.__isset.heroInstanceId = true;
			this._heroInstanceId = value;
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
						this.heroInstanceId = iprot.ReadString();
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
		TStruct struc = new TStruct("HeroUpgradeRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.heroInstanceId != null && this.__isset.heroInstanceId)
		{
			field.Name = "heroInstanceId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.heroInstanceId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool heroInstanceId;
	}
}
