using System;
using Thrift.Protocol;

/// <summary>
/// The ids of the perks a champion has unlocked in one rarity; the champion keeps one list per
/// rarity id.
/// </summary>
[Serializable]
public class PerkList : TAbstractBase, TBase
{
	private string[] _perks;

	public PerkList.Isset __isset;

	public PerkList()
	{
	}

	public string[] perks
	{
		get
		{
			return _perks;
		}
		set
		{
			__isset.perks = true;
			_perks = value;
		}
	}

	/// <summary>
	/// An unknown id, or a known id with another wire type, is skipped and leaves the member as it
	/// was.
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
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						string[] _v2 = new string[_list1.Count];
						for (int _i3 = 0; _i3 < _list1.Count; ++_i3)
						{
							_v2[_i3] = iprot.ReadString();
						}
						iprot.ReadListEnd();
						perks = _v2;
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
	/// The list is written only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("PerkList");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (perks != null && __isset.perks)
		{
			field.Name = "perks";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, perks.Length));
			foreach (string _iter4 in perks)
			{
				oprot.WriteString(_iter4);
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
		public bool perks;
	}
}
