using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A wave of a mission: when it starts after the wave before (delay, seconds) and its subwaves.
/// </summary>
[Serializable]
public class WaveDM : TAbstractBase, TBase
{
	private string _id;
	private string[] _subwaveIds;

	public float delay;

	public WaveDM.Isset __isset;

	public WaveDM()
	{
	}

	public WaveDM(string id, float delay, string[] subwaveIds) : this()
	{
		this.id = id;
		this.delay = delay;
		this.subwaveIds = subwaveIds;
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

	public string[] subwaveIds
	{
		get
		{
			return _subwaveIds;
		}
		set
		{
			__isset.subwaveIds = true;
			_subwaveIds = value;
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
						delay = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.List)
					{
						TList _list2 = iprot.ReadListBegin();
						string[] _v1 = new string[_list2.Count];
						for (int _i3 = 0; _i3 < _list2.Count; ++_i3)
						{
							string _elem4 = iprot.ReadString();
							_v1[_i3] = _elem4;
						}
						iprot.ReadListEnd();
						subwaveIds = _v1;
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
		TStruct struc = new TStruct("WaveDM");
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
		field.Name = "delay";
		field.Type = TType.Double;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(delay);
		oprot.WriteFieldEnd();
		if (subwaveIds != null && __isset.subwaveIds)
		{
			field.Name = "subwaveIds";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, subwaveIds.Length));
			foreach (string _iter5 in subwaveIds)
			{
				oprot.WriteString(_iter5);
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
		public bool id;
		public bool subwaveIds;
	}
}
