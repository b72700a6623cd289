// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TProtocolUtil): skipping unknown fields, written for this project.
using System;

namespace Thrift.Protocol
{
	/// <summary>
	/// Helpers for generated code.
	/// </summary>
	public static class TProtocolUtil
	{
		/// <summary>
		/// How deep structs and containers may nest inside a skipped value.
		/// </summary>
		private const int MaxSkipDepth = 64;

		/// <summary>
		/// Reads and throws away one value of the given type, nested structs and containers included,
		/// so that a field the reader does not know (or whose type it does not expect) leaves the stream aligned.
		/// </summary>
		public static void Skip(TProtocol prot, TType type)
		{
			Skip(prot, type, MaxSkipDepth);
		}

		private static void Skip(TProtocol prot, TType type, int depth)
		{
			if (depth <= 0)
			{
				throw new TProtocolException(TProtocolException.DEPTH_LIMIT, "Values nest too deep to skip.");
			}
			switch (type)
			{
				case TType.Bool:
					prot.ReadBool();
					break;
				case TType.Byte:
					prot.ReadByte();
					break;
				case TType.I16:
					prot.ReadI16();
					break;
				case TType.I32:
					prot.ReadI32();
					break;
				case TType.I64:
					prot.ReadI64();
					break;
				case TType.Double:
					prot.ReadDouble();
					break;
				case TType.String:
					// Read as a string, which every protocol can do for a binary too (invalid UTF-8 is not an error).
					prot.ReadString();
					break;
				case TType.Struct:
					prot.ReadStructBegin();
					while (true)
					{
						TField field = prot.ReadFieldBegin();
						if (field.Type == TType.Stop)
						{
							break;
						}
						Skip(prot, field.Type, depth - 1);
						prot.ReadFieldEnd();
					}
					prot.ReadStructEnd();
					break;
				case TType.Map:
					TMap map = prot.ReadMapBegin();
					for (int i = 0; i < map.Count; i++)
					{
						Skip(prot, map.KeyType, depth - 1);
						Skip(prot, map.ValueType, depth - 1);
					}
					prot.ReadMapEnd();
					break;
				case TType.Set:
					TSet set = prot.ReadSetBegin();
					for (int i = 0; i < set.Count; i++)
					{
						Skip(prot, set.ElementType, depth - 1);
					}
					prot.ReadSetEnd();
					break;
				case TType.List:
					TList list = prot.ReadListBegin();
					for (int i = 0; i < list.Count; i++)
					{
						Skip(prot, list.ElementType, depth - 1);
					}
					prot.ReadListEnd();
					break;
				default:
					throw new TProtocolException(TProtocolException.INVALID_DATA, "Cannot skip a value of type " + (int)type + ".");
			}
		}
	}
}
