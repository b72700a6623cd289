/*
 * Configures a scenario by id and wave count, with an optional array of nested
 * ScenarioFeaturesBracketConfigDM structs. Only the array has an Isset flag. id and waveCount are
 * always written, while the array is written only when it has been assigned and is non-null. Read
 * assigns the array through its property, so an array read from input is flagged and written back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

[Serializable]
public class ScenarioFeaturesConfigDM : TAbstractBase, TBase
{
	private ScenarioFeaturesBracketConfigDM[] _bracketsConfig;

	public string id;

	public int waveCount;

	public ScenarioFeaturesConfigDM.Isset __isset;

	public ScenarioFeaturesConfigDM()
	{
	}

	/// <summary>
	/// Leaves bracketsConfig null and unflagged, so a struct built this way is written without
	/// field 3.
	/// </summary>
	public ScenarioFeaturesConfigDM(string id, int waveCount) : this()
	{
		this.id = id;
		this.waveCount = waveCount;
	}

	public ScenarioFeaturesBracketConfigDM[] bracketsConfig
	{
		get
		{
			return this._bracketsConfig;
		}
		set
		{
			this.__isset.bracketsConfig = true;
			this._bracketsConfig = value;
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
					bool flag = tfield.Type == TType.String;
					if (flag)
					{
						this.id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 2:
					bool flag2 = tfield.Type == TType.I32;
					if (flag2)
					{
						this.waveCount = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, tfield.Type);
					}
					break;
				case 3:
					bool flag3 = tfield.Type == TType.List;
					if (flag3)
					{
						TList tlist = iprot.ReadListBegin();
						// Assigning through the property sets the Isset flag before any element is
						// read. Each slot then gets a fresh instance that consumes its own struct
						// from the stream.
						this.bracketsConfig = new ScenarioFeaturesBracketConfigDM[tlist.Count];
						for (int i = 0; i < tlist.Count; i++)
						{
							this.bracketsConfig[i] = new ScenarioFeaturesBracketConfigDM();
							this.bracketsConfig[i].Read(iprot);
						}
						iprot.ReadListEnd();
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
		TStruct struc = new TStruct("ScenarioFeaturesConfigDM");
		oprot.WriteStructBegin(struc);
		TField field = default(TField);
		field.Name = "id";
		field.Type = TType.String;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteString(this.id);
		oprot.WriteFieldEnd();
		field.Name = "waveCount";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(this.waveCount);
		oprot.WriteFieldEnd();
		// Assigning null through the setter still sets the flag, so the null check is what keeps
		// the field out. An empty array is written as a list of length 0.
		bool flag = this.bracketsConfig != null && this.__isset.bracketsConfig;
		if (flag)
		{
			field.Name = "bracketsConfig";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.bracketsConfig.Length));
			foreach ( ScenarioFeaturesBracketConfigDM scenarioFeaturesBracketConfigDM in this.bracketsConfig)
			{
				scenarioFeaturesBracketConfigDM.Write(oprot);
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
		public bool bracketsConfig;
	}
}
