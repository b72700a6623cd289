/*
 * Reads and writes one tower-restriction rule with Thrift and answers whether a tower id is on its
 * list. Field 1 fills id, which comes from ChallengeTypeDM, and field 2 fills allowedTowerIds
 * through its setter; IsTowerAllowed then searches that array.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A challenge rule that lets only the listed towers be built.
/// </summary>
[Serializable]
public class AllowedTowersChallengeTypeDM : ChallengeTypeDM, TAbstractBase, TBase
{
	private string[] _allowedTowerIds;

	public Isset __isset;

	public AllowedTowersChallengeTypeDM()
	{
	}

	public string[] allowedTowerIds
	{
		get
		{
			return _allowedTowerIds;
		}
		set
		{
			__isset.allowedTowerIds = true;
			_allowedTowerIds = value;
		}
	}

	/// <summary>
	/// A tower is allowed when its id is in allowedTowerIds; with no list, none is.
	/// </summary>
	public bool IsTowerAllowed(string towerId)
	{
		// Array.IndexOf uses string equality, so ids must match exactly, case included: with the
		// list {"archer", "mage"}, "mage" gives index 1 and is allowed, while "Mage" gives -1 and
		// is not. An empty list allows nothing, the same as null.
		return allowedTowerIds != null && Array.IndexOf(allowedTowerIds, towerId) >= 0;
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
					if (field.Type == TType.List)
					{
						TList _list1 = iprot.ReadListBegin();
						// The array is sized from the count in the list header and filled in
						// order, and it replaces any earlier list only once all of its elements
						// are read.
						string[] _coll4 = new string[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; ++_i2)
						{
							string _elem3 = iprot.ReadString();
							_coll4[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						allowedTowerIds = _coll4;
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
		TStruct struc = new TStruct("AllowedTowersChallengeTypeDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// id is written whenever it is non-null, with no flag check, because this class's Isset
		// has no flag for it.
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		if (allowedTowerIds != null && __isset.allowedTowerIds)
		{
			field.Name = "allowedTowerIds";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			// The list header carries the element type and the count that Read uses to size its
			// array.
			oprot.WriteListBegin(new TList(TType.String, allowedTowerIds.Length));
			foreach (string _iter5 in allowedTowerIds)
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
		public bool allowedTowerIds;
	}
}
