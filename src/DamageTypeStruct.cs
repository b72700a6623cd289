/*
 * Holds one enemy type and damage pair as a Thrift struct. Read fills enemyType from an I32 field
 * 1 and damage from a Double field 2, and skips anything else. Write sends back only the fields
 * whose Isset flag a setter raised.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The damage a skill deals to one type of enemy.
/// </summary>
[Serializable]
public class DamageTypeStruct : TAbstractBase, TBase
{
	private EnemyType _enemyType;
	private float _damage;

	public Isset __isset;

	public DamageTypeStruct()
	{
	}

	public EnemyType enemyType
	{
		get
		{
			return _enemyType;
		}
		set
		{
			__isset.enemyType = true;
			_enemyType = value;
		}
	}

	public float damage
	{
		get
		{
			return _damage;
		}
		set
		{
			__isset.damage = true;
			_damage = value;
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
					if (field.Type == TType.I32)
					{
						// The int is cast to EnemyType without a range check, and an absent field
						// leaves the default 0.
						enemyType = (EnemyType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.Double)
					{
						// The wire value is a double narrowed to float, and Write widens it again,
						// so a float such as 0.1f comes back as the same float.
						damage = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("DamageTypeStruct");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// Value fields cannot be null, so the Isset flag alone decides whether they are written.
		if (__isset.enemyType)
		{
			field.Name = "enemyType";
			field.Type = TType.I32;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)enemyType);
			oprot.WriteFieldEnd();
		}
		if (__isset.damage)
		{
			field.Name = "damage";
			field.Type = TType.Double;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteDouble(damage);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool enemyType;
		public bool damage;
	}
}
