using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// What the client puts into the data model itself once the server's model is loaded.
/// </summary>
public static class HardcodedData
{
	/// <summary>
	/// Gives every catalogue (dictionary or list) the loaded model left out an empty one, so the
	/// game's lookups find nothing instead of failing and the client-side entries (such as the
	/// tutorial's) have a table to go into. Catalogues the model holds are left as they are.
	/// </summary>
	public static void fillDataModel()
	{
		ClientDataModel model = ClientDataModel.current;
		if (model == null)
		{
			Log.Error("HardcodedData.fillDataModel: no data model loaded");
			return;
		}

		int filled = 0;
		foreach (FieldInfo field in typeof(ClientDataModel).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (IsCatalogue(field.FieldType) && field.GetValue(model) == null)
			{
				field.SetValue(model, Activator.CreateInstance(field.FieldType));
				filled++;
			}
		}
		foreach (PropertyInfo property in typeof(ClientDataModel).GetProperties(BindingFlags.Instance | BindingFlags.Public))
		{
			if (IsCatalogue(property.PropertyType) && property.CanRead && property.CanWrite
				&& property.GetIndexParameters().Length == 0 && property.GetValue(model, null) == null)
			{
				property.SetValue(model, Activator.CreateInstance(property.PropertyType), null);
				filled++;
			}
		}
		Log.Info("HardcodedData.fillDataModel: {0} empty catalogues added", filled);
	}

	private static bool IsCatalogue(Type type)
	{
		if (!type.IsGenericType)
		{
			return false;
		}
		Type definition = type.GetGenericTypeDefinition();
		return definition == typeof(Dictionary<,>) || definition == typeof(List<>);
	}
}
