// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TCompactProtocol): the compact protocol, written for this project.
using System;
using System.Collections.Generic;
using Thrift.Transport;

namespace Thrift.Protocol
{
	/// <summary>
	/// Thrift's compact format: integers as zigzag varints, a field header as one byte (id delta in the high nibble,
	/// compact type in the low one) or a type byte and zigzag id, a bool field's value in its header's type,
	/// doubles as 8 little-endian bytes, strings as varint length and UTF-8, lists and sets with their size packed
	/// beside the element type when under 15, maps as varint size then one key/value type byte (nothing more when empty).
	/// </summary>
	public class TCompactProtocol : TProtocol
	{
		// The compact type ids.
		private const byte CStop = 0;
		private const byte CTrue = 1;
		private const byte CFalse = 2;
		private const byte CByte = 3;
		private const byte CI16 = 4;
		private const byte CI32 = 5;
		private const byte CI64 = 6;
		private const byte CDouble = 7;
		private const byte CBinary = 8;
		private const byte CList = 9;
		private const byte CSet = 10;
		private const byte CMap = 11;
		private const byte CStruct = 12;

		private readonly byte[] buf = new byte[10];
		private readonly Stack<short> lastFieldIds = new Stack<short>();
		private short lastFieldId;

		/// <summary>A bool field waiting for WriteBool, which writes its header.</summary>
		private bool hasPendingBoolField;
		private TField pendingBoolField;

		/// <summary>The value of a bool field, already read from its header, waiting for ReadBool.</summary>
		private bool hasPendingBoolValue;
		private bool pendingBoolValue;

		public TCompactProtocol(TTransport trans)
			: base(trans)
		{
		}

		private static byte ToCompact(TType type)
		{
			switch (type)
			{
				case TType.Stop: return CStop;
				case TType.Bool: return CTrue;
				case TType.Byte: return CByte;
				case TType.I16: return CI16;
				case TType.I32: return CI32;
				case TType.I64: return CI64;
				case TType.Double: return CDouble;
				case TType.String: return CBinary;
				case TType.List: return CList;
				case TType.Set: return CSet;
				case TType.Map: return CMap;
				case TType.Struct: return CStruct;
				default:
					throw new TProtocolException(TProtocolException.INVALID_DATA, "No compact type for " + type + ".");
			}
		}

		private static TType FromCompact(byte type)
		{
			switch (type)
			{
				case CStop: return TType.Stop;
				case CTrue:
				case CFalse: return TType.Bool;
				case CByte: return TType.Byte;
				case CI16: return TType.I16;
				case CI32: return TType.I32;
				case CI64: return TType.I64;
				case CDouble: return TType.Double;
				case CBinary: return TType.String;
				case CList: return TType.List;
				case CSet: return TType.Set;
				case CMap: return TType.Map;
				case CStruct: return TType.Struct;
				default:
					throw new TProtocolException(TProtocolException.INVALID_DATA, "Unknown compact type " + type + ".");
			}
		}

		private void WriteRawByte(byte b)
		{
			buf[0] = b;
			trans.Write(buf, 0, 1);
		}

		private byte ReadRawByte()
		{
			trans.ReadAll(buf, 0, 1);
			return buf[0];
		}

		private void WriteVarint(ulong n)
		{
			int i = 0;
			while (n >= 0x80)
			{
				buf[i++] = (byte)(n | 0x80);
				n >>= 7;
			}
			buf[i++] = (byte)n;
			trans.Write(buf, 0, i);
		}

		private ulong ReadVarint(int maxBytes)
		{
			ulong result = 0;
			for (int i = 0; i < maxBytes; i++)
			{
				byte b = ReadRawByte();
				result |= (ulong)(b & 0x7F) << (7 * i);
				if ((b & 0x80) == 0)
				{
					return result;
				}
			}
			throw new TProtocolException(TProtocolException.INVALID_DATA, "Varint longer than " + maxBytes + " bytes.");
		}

		private static uint ZigZag(int n)
		{
			return (uint)((n << 1) ^ (n >> 31));
		}

		private static ulong ZigZag(long n)
		{
			return (ulong)((n << 1) ^ (n >> 63));
		}

		private static int UnZigZag(uint n)
		{
			return (int)(n >> 1) ^ -(int)(n & 1);
		}

		private static long UnZigZag(ulong n)
		{
			return (long)(n >> 1) ^ -(long)(n & 1);
		}

		private int ReadSize()
		{
			ulong size = ReadVarint(5);
			if (size > int.MaxValue)
			{
				throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Size out of range: " + size);
			}
			return (int)size;
		}

		public override void WriteStructBegin(TStruct struc)
		{
			lastFieldIds.Push(lastFieldId);
			lastFieldId = 0;
		}

		public override void WriteStructEnd()
		{
			lastFieldId = lastFieldIds.Pop();
		}

		public override void WriteFieldBegin(TField field)
		{
			if (field.Type == TType.Bool)
			{
				hasPendingBoolField = true;
				pendingBoolField = field;
				return;
			}
			WriteFieldHeader(field.ID, ToCompact(field.Type));
		}

		private void WriteFieldHeader(short id, byte compactType)
		{
			int delta = id - lastFieldId;
			if (delta > 0 && delta <= 15)
			{
				WriteRawByte((byte)((delta << 4) | compactType));
			}
			else
			{
				WriteRawByte(compactType);
				WriteVarint(ZigZag((int)id));
			}
			lastFieldId = id;
		}

		public override void WriteFieldEnd()
		{
		}

		public override void WriteFieldStop()
		{
			WriteRawByte(CStop);
		}

		public override void WriteMapBegin(TMap map)
		{
			if (map.Count == 0)
			{
				WriteRawByte(0);
				return;
			}
			WriteVarint((ulong)map.Count);
			WriteRawByte((byte)((ToCompact(map.KeyType) << 4) | ToCompact(map.ValueType)));
		}

		public override void WriteMapEnd()
		{
		}

		private void WriteCollectionBegin(TType elementType, int count)
		{
			byte type = ToCompact(elementType);
			if (count < 15)
			{
				WriteRawByte((byte)((count << 4) | type));
			}
			else
			{
				WriteRawByte((byte)(0xF0 | type));
				WriteVarint((ulong)count);
			}
		}

		public override void WriteListBegin(TList list)
		{
			WriteCollectionBegin(list.ElementType, list.Count);
		}

		public override void WriteListEnd()
		{
		}

		public override void WriteSetBegin(TSet set)
		{
			WriteCollectionBegin(set.ElementType, set.Count);
		}

		public override void WriteSetEnd()
		{
		}

		/// <summary>
		/// A bool field's value goes into its header; a bool inside a container is one byte, 1 or 0.
		/// </summary>
		public override void WriteBool(bool b)
		{
			if (hasPendingBoolField)
			{
				hasPendingBoolField = false;
				WriteFieldHeader(pendingBoolField.ID, b ? CTrue : CFalse);
			}
			else
			{
				WriteRawByte(b ? (byte)1 : (byte)0);
			}
		}

		public override void WriteByte(sbyte b)
		{
			WriteRawByte((byte)b);
		}

		public override void WriteI16(short i16)
		{
			WriteVarint(ZigZag((int)i16));
		}

		public override void WriteI32(int i32)
		{
			WriteVarint(ZigZag(i32));
		}

		public override void WriteI64(long i64)
		{
			WriteVarint(ZigZag(i64));
		}

		public override void WriteDouble(double d)
		{
			long bits = BitConverter.DoubleToInt64Bits(d);
			for (int i = 0; i < 8; i++)
			{
				buf[i] = (byte)(bits >> (8 * i));
			}
			trans.Write(buf, 0, 8);
		}

		public override void WriteBinary(byte[] b)
		{
			if (b == null)
			{
				b = new byte[0];
			}
			WriteVarint((ulong)b.Length);
			trans.Write(b, 0, b.Length);
		}

		public override TStruct ReadStructBegin()
		{
			lastFieldIds.Push(lastFieldId);
			lastFieldId = 0;
			return new TStruct(string.Empty);
		}

		public override void ReadStructEnd()
		{
			lastFieldId = lastFieldIds.Pop();
		}

		public override TField ReadFieldBegin()
		{
			byte header = ReadRawByte();
			byte compactType = (byte)(header & 0x0F);
			if (compactType == CStop)
			{
				return new TField(string.Empty, TType.Stop, 0);
			}
			int delta = header >> 4;
			short id = delta == 0 ? (short)UnZigZag((uint)ReadVarint(5)) : (short)(lastFieldId + delta);
			TType type = FromCompact(compactType);
			if (type == TType.Bool)
			{
				hasPendingBoolValue = true;
				pendingBoolValue = compactType == CTrue;
			}
			lastFieldId = id;
			return new TField(string.Empty, type, id);
		}

		public override void ReadFieldEnd()
		{
		}

		/// <summary>
		/// An empty map carries no types, so both read as Stop.
		/// </summary>
		public override TMap ReadMapBegin()
		{
			int count = ReadSize();
			CheckReadSize(count, 2);
			if (count == 0)
			{
				return new TMap(TType.Stop, TType.Stop, 0);
			}
			byte types = ReadRawByte();
			return new TMap(FromCompact((byte)(types >> 4)), FromCompact((byte)(types & 0x0F)), count);
		}

		public override void ReadMapEnd()
		{
		}

		private void ReadCollectionBegin(out TType elementType, out int count)
		{
			byte header = ReadRawByte();
			count = header >> 4;
			if (count == 15)
			{
				count = ReadSize();
			}
			CheckReadSize(count, 1);
			elementType = FromCompact((byte)(header & 0x0F));
		}

		public override TList ReadListBegin()
		{
			TType elementType;
			int count;
			ReadCollectionBegin(out elementType, out count);
			return new TList(elementType, count);
		}

		public override void ReadListEnd()
		{
		}

		public override TSet ReadSetBegin()
		{
			TType elementType;
			int count;
			ReadCollectionBegin(out elementType, out count);
			return new TSet(elementType, count);
		}

		public override void ReadSetEnd()
		{
		}

		public override bool ReadBool()
		{
			if (hasPendingBoolValue)
			{
				hasPendingBoolValue = false;
				return pendingBoolValue;
			}
			return ReadRawByte() == 1;
		}

		public override sbyte ReadByte()
		{
			return (sbyte)ReadRawByte();
		}

		public override short ReadI16()
		{
			return (short)UnZigZag((uint)ReadVarint(5));
		}

		public override int ReadI32()
		{
			return UnZigZag((uint)ReadVarint(5));
		}

		public override long ReadI64()
		{
			return UnZigZag(ReadVarint(10));
		}

		public override double ReadDouble()
		{
			trans.ReadAll(buf, 0, 8);
			long bits = 0;
			for (int i = 7; i >= 0; i--)
			{
				bits = (bits << 8) | buf[i];
			}
			return BitConverter.Int64BitsToDouble(bits);
		}

		public override byte[] ReadBinary()
		{
			int size = ReadSize();
			CheckReadSize(size, 1);
			byte[] result = new byte[size];
			trans.ReadAll(result, 0, size);
			return result;
		}
	}
}
