using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The champions the player has put in each side's deck, by champion instance id. The instance maps are
/// not serialized: UserProfile.PostProcessDecks rebuilds them from the ids.
/// </summary>
[Serializable]
public class HeroDecks : TAbstractBase, TBase
{
	private string[] _lightSide;
	private string[] _darkSide;

	public Dictionary<string, ChampionInstance> lightSideDeckInstances;
	public Dictionary<string, ChampionInstance> darkSideDeckInstances;

	public HeroDecks.Isset __isset;

	public HeroDecks()
	{
	}

	public string[] lightSide
	{
		get
		{
			return _lightSide;
		}
		set
		{
			__isset.lightSide = true;
			_lightSide = value;
		}
	}

	public string[] darkSide
	{
		get
		{
			return _darkSide;
		}
		set
		{
			__isset.darkSide = true;
			_darkSide = value;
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
						lightSide = _v1;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						TList _list6 = iprot.ReadListBegin();
						string[] _v5 = new string[_list6.Count];
						for (int _i7 = 0; _i7 < _list6.Count; ++_i7)
						{
							string _elem8 = iprot.ReadString();
							_v5[_i7] = _elem8;
						}
						iprot.ReadListEnd();
						darkSide = _v5;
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
		TStruct struc = new TStruct("HeroDecks");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (lightSide != null && __isset.lightSide)
		{
			field.Name = "lightSide";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, lightSide.Length));
			foreach (string _iter9 in lightSide)
			{
				oprot.WriteString(_iter9);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (darkSide != null && __isset.darkSide)
		{
			field.Name = "darkSide";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, darkSide.Length));
			foreach (string _iter10 in darkSide)
			{
				oprot.WriteString(_iter10);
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
		public bool lightSide;
		public bool darkSide;
	}
}
