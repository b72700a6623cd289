using System;
using Thrift.Protocol;

/// <summary>
/// The player's progress in one achievement, as the profile holds it: progress runs from 0 to 1
/// and the achievement is completed at 1.
/// </summary>
[Serializable]
public class Achievement : TAbstractBase, TBase
{
	private string _id;
	private float _progress;

	/// <summary>
	/// The achievement's definition, linked after the profile is read; null when the data model does not know it.
	/// </summary>
	public AchievementDM achievementDM;

	public Isset __isset;

	public Achievement()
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
			__isset.id = true;
			_id = value;
		}
	}

	public float progress
	{
		get
		{
			return _progress;
		}
		set
		{
			__isset.progress = true;
			_progress = value;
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
					if (field.Type == TType.Double)
					{
						progress = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("Achievement");
		oprot.WriteStructBegin(struc);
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
		if (__isset.progress)
		{
			field.Name = "progress";
			field.Type = TType.Double;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(progress);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool progress;
	}
}
