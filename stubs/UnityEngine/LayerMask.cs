// Stand-in for UnityEngine.LayerMask (Unity engine API): a 32-bit mask of layers, and the project's layer names.

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly object sync = new object();
		private static readonly string[] names = CreateBuiltInNames();

		private int m_Mask;

		/// <summary>The mask as a number: bit n set for layer n.</summary>
		public int value
		{
			get { return m_Mask; }
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		/// <summary>
		/// The layer index of a name. Unity's built-in layers keep their numbers; the project's own layers
		/// (set in Unity's editor, not shipped with the scripts) get the user layers 8..31 in the order they
		/// are first named, so a name always maps to the same layer. -1 for an empty name or when all are taken.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName))
			{
				return -1;
			}
			lock (sync)
			{
				for (int i = 0; i < names.Length; i++)
				{
					if (names[i] == layerName)
					{
						return i;
					}
				}
				for (int i = 8; i < names.Length; i++)
				{
					if (names[i] == null)
					{
						names[i] = layerName;
						return i;
					}
				}
				return -1;
			}
		}

		/// <summary>The mask with the bits of the named layers set.</summary>
		public static int GetMask(params string[] layerNames)
		{
			if (layerNames == null)
			{
				return 0;
			}
			int mask = 0;
			foreach (string layerName in layerNames)
			{
				int layer = NameToLayer(layerName);
				if (layer != -1)
				{
					mask |= 1 << layer;
				}
			}
			return mask;
		}

		private static string[] CreateBuiltInNames()
		{
			string[] result = new string[32];
			result[0] = "Default";
			result[1] = "TransparentFX";
			result[2] = "Ignore Raycast";
			result[4] = "Water";
			result[5] = "UI";
			return result;
		}
	}
}
