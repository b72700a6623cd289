// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TJSONProtocol): the JSON protocol, written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
	/// <summary>
	/// Thrift's JSON format, without whitespace. A struct is an object keyed by field id, each value wrapped as
	/// {"type":value} with the type names tf, i8, i16, i32, i64, dbl, str, rec, map, set, lst. A list or set is
	/// ["type",count,elements...]; a map is ["keyType","valueType",count,{key:value,...}] with its keys as strings.
	/// Bools are 1 or 0, binaries base64, and NaN and the infinities are quoted.
	/// </summary>
	public class TJSONProtocol : TProtocol
	{
		// Kinds of nesting, which decide the separators: none at the top, commas in arrays, colons and commas in objects.
		private const int TopLevel = 0;
		private const int InArray = 1;
		private const int InObject = 2;

		private readonly Stack<int> contexts = new Stack<int>();
		private int kind = TopLevel;
		private bool first = true;
		/// <summary>In an object: whether the value last begun is a key (so a colon comes next, else a comma).</summary>
		private bool atKey = true;

		private readonly byte[] one = new byte[1];
		private bool hasPeeked;
		private byte peeked;

		public TJSONProtocol(TTransport trans)
			: base(trans)
		{
		}

		private static string TypeName(TType type)
		{
			switch (type)
			{
				case TType.Bool: return "tf";
				case TType.Byte: return "i8";
				case TType.I16: return "i16";
				case TType.I32: return "i32";
				case TType.I64: return "i64";
				case TType.Double: return "dbl";
				case TType.String: return "str";
				case TType.Struct: return "rec";
				case TType.Map: return "map";
				case TType.Set: return "set";
				case TType.List: return "lst";
				default:
					throw new TProtocolException(TProtocolException.NOT_IMPLEMENTED, "No JSON name for type " + (int)type + ".");
			}
		}

		private static TType TypeFromName(string name)
		{
			switch (name)
			{
				case "tf": return TType.Bool;
				case "i8": return TType.Byte;
				case "i16": return TType.I16;
				case "i32": return TType.I32;
				case "i64": return TType.I64;
				case "dbl": return TType.Double;
				case "str": return TType.String;
				case "rec": return TType.Struct;
				case "map": return TType.Map;
				case "set": return TType.Set;
				case "lst": return TType.List;
				default:
					throw new TProtocolException(TProtocolException.INVALID_DATA, "Unknown JSON type name '" + name + "'.");
			}
		}

		private void PushContext(int newKind)
		{
			contexts.Push(kind | (first ? 4 : 0) | (atKey ? 8 : 0));
			kind = newKind;
			first = true;
			atKey = true;
		}

		private void PopContext()
		{
			int saved = contexts.Pop();
			kind = saved & 3;
			first = (saved & 4) != 0;
			atKey = (saved & 8) != 0;
		}

		/// <summary>
		/// The separator due before the next value in the current context, or 0 for none; moves the context on.
		/// </summary>
		private byte NextSeparator()
		{
			if (kind == InArray)
			{
				if (first)
				{
					first = false;
					return 0;
				}
				return (byte)',';
			}
			if (kind == InObject)
			{
				if (first)
				{
					first = false;
					atKey = true;
					return 0;
				}
				byte sep = atKey ? (byte)':' : (byte)',';
				atKey = !atKey;
				return sep;
			}
			return 0;
		}

		/// <summary>
		/// Whether the value just begun is an object key, whose numbers must be quoted.
		/// </summary>
		private bool NumbersQuoted
		{
			get { return kind == InObject && atKey; }
		}

		// ---- writing ----

		private void Emit(string ascii)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(ascii);
			trans.Write(bytes, 0, bytes.Length);
		}

		private void EmitByte(byte b)
		{
			one[0] = b;
			trans.Write(one, 0, 1);
		}

		private void WriteSeparator()
		{
			byte sep = NextSeparator();
			if (sep != 0)
			{
				EmitByte(sep);
			}
		}

		private void WriteJSONString(string s)
		{
			WriteSeparator();
			StringBuilder sb = new StringBuilder(s.Length + 2);
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < 0x20)
						{
							sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
						}
						else
						{
							sb.Append(c);
						}
						break;
				}
			}
			sb.Append('"');
			Emit(sb.ToString());
		}

		private void WriteJSONInteger(long n)
		{
			WriteSeparator();
			string digits = n.ToString(CultureInfo.InvariantCulture);
			Emit(NumbersQuoted ? "\"" + digits + "\"" : digits);
		}

		private void WriteJSONDouble(double d)
		{
			WriteSeparator();
			string text;
			bool quote = NumbersQuoted;
			if (double.IsNaN(d))
			{
				text = "NaN";
				quote = true;
			}
			else if (double.IsPositiveInfinity(d))
			{
				text = "Infinity";
				quote = true;
			}
			else if (double.IsNegativeInfinity(d))
			{
				text = "-Infinity";
				quote = true;
			}
			else
			{
				text = d.ToString("R", CultureInfo.InvariantCulture);
			}
			Emit(quote ? "\"" + text + "\"" : text);
		}

		private void WriteObjectStart()
		{
			WriteSeparator();
			EmitByte((byte)'{');
			PushContext(InObject);
		}

		private void WriteObjectEnd()
		{
			PopContext();
			EmitByte((byte)'}');
		}

		private void WriteArrayStart()
		{
			WriteSeparator();
			EmitByte((byte)'[');
			PushContext(InArray);
		}

		private void WriteArrayEnd()
		{
			PopContext();
			EmitByte((byte)']');
		}

		public override void WriteStructBegin(TStruct struc)
		{
			WriteObjectStart();
		}

		public override void WriteStructEnd()
		{
			WriteObjectEnd();
		}

		public override void WriteFieldBegin(TField field)
		{
			WriteJSONInteger(field.ID);
			WriteObjectStart();
			WriteJSONString(TypeName(field.Type));
		}

		public override void WriteFieldEnd()
		{
			WriteObjectEnd();
		}

		public override void WriteFieldStop()
		{
		}

		public override void WriteMapBegin(TMap map)
		{
			WriteArrayStart();
			WriteJSONString(TypeName(map.KeyType));
			WriteJSONString(TypeName(map.ValueType));
			WriteJSONInteger(map.Count);
			WriteObjectStart();
		}

		public override void WriteMapEnd()
		{
			WriteObjectEnd();
			WriteArrayEnd();
		}

		public override void WriteListBegin(TList list)
		{
			WriteArrayStart();
			WriteJSONString(TypeName(list.ElementType));
			WriteJSONInteger(list.Count);
		}

		public override void WriteListEnd()
		{
			WriteArrayEnd();
		}

		public override void WriteSetBegin(TSet set)
		{
			WriteArrayStart();
			WriteJSONString(TypeName(set.ElementType));
			WriteJSONInteger(set.Count);
		}

		public override void WriteSetEnd()
		{
			WriteArrayEnd();
		}

		public override void WriteBool(bool b)
		{
			WriteJSONInteger(b ? 1 : 0);
		}

		public override void WriteByte(sbyte b)
		{
			WriteJSONInteger(b);
		}

		public override void WriteI16(short i16)
		{
			WriteJSONInteger(i16);
		}

		public override void WriteI32(int i32)
		{
			WriteJSONInteger(i32);
		}

		public override void WriteI64(long i64)
		{
			WriteJSONInteger(i64);
		}

		public override void WriteDouble(double d)
		{
			WriteJSONDouble(d);
		}

		public override void WriteString(string s)
		{
			WriteJSONString(s ?? string.Empty);
		}

		public override void WriteBinary(byte[] b)
		{
			WriteJSONString(Convert.ToBase64String(b ?? new byte[0]));
		}

		// ---- reading ----

		private byte NextByte()
		{
			if (hasPeeked)
			{
				hasPeeked = false;
				return peeked;
			}
			trans.ReadAll(one, 0, 1);
			return one[0];
		}

		private byte PeekByte()
		{
			if (!hasPeeked)
			{
				trans.ReadAll(one, 0, 1);
				peeked = one[0];
				hasPeeked = true;
			}
			return peeked;
		}

		private void Expect(char c)
		{
			byte b = NextByte();
			if (b != (byte)c)
			{
				throw new TProtocolException(TProtocolException.INVALID_DATA, "Expected '" + c + "' but found '" + (char)b + "'.");
			}
		}

		private void ReadSeparator()
		{
			byte sep = NextSeparator();
			if (sep != 0)
			{
				Expect((char)sep);
			}
		}

		/// <summary>
		/// Reads a quoted string whose opening quote is next, undoing the escapes.
		/// </summary>
		private string ReadStringBody()
		{
			Expect('"');
			StringBuilder sb = new StringBuilder();
			List<byte> run = new List<byte>();
			while (true)
			{
				byte b = NextByte();
				if (b == (byte)'"')
				{
					break;
				}
				if (b != (byte)'\\')
				{
					run.Add(b);
					continue;
				}
				if (run.Count > 0)
				{
					sb.Append(Encoding.UTF8.GetString(run.ToArray()));
					run.Clear();
				}
				byte e = NextByte();
				switch ((char)e)
				{
					case '"': sb.Append('"'); break;
					case '\\': sb.Append('\\'); break;
					case '/': sb.Append('/'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						int code = 0;
						for (int i = 0; i < 4; i++)
						{
							int digit = HexValue(NextByte());
							code = (code << 4) | digit;
						}
						// Surrogate halves are appended one by one and pair up in the builder.
						sb.Append((char)code);
						break;
					default:
						throw new TProtocolException(TProtocolException.INVALID_DATA, "Bad escape '\\" + (char)e + "'.");
				}
			}
			if (run.Count > 0)
			{
				sb.Append(Encoding.UTF8.GetString(run.ToArray()));
			}
			return sb.ToString();
		}

		private static int HexValue(byte b)
		{
			if (b >= '0' && b <= '9')
			{
				return b - '0';
			}
			if (b >= 'a' && b <= 'f')
			{
				return b - 'a' + 10;
			}
			if (b >= 'A' && b <= 'F')
			{
				return b - 'A' + 10;
			}
			throw new TProtocolException(TProtocolException.INVALID_DATA, "Bad hex digit '" + (char)b + "'.");
		}

		private string ReadJSONString()
		{
			ReadSeparator();
			return ReadStringBody();
		}

		private string ReadNumericChars()
		{
			StringBuilder sb = new StringBuilder();
			while ("+-.0123456789Ee".IndexOf((char)PeekByte()) >= 0)
			{
				sb.Append((char)NextByte());
			}
			return sb.ToString();
		}

		private long ReadJSONInteger()
		{
			ReadSeparator();
			bool quoted = NumbersQuoted;
			if (quoted)
			{
				Expect('"');
			}
			string text = ReadNumericChars();
			if (quoted)
			{
				Expect('"');
			}
			long n;
			if (!long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n))
			{
				throw new TProtocolException(TProtocolException.INVALID_DATA, "Bad integer '" + text + "'.");
			}
			return n;
		}

		private double ReadJSONDouble()
		{
			ReadSeparator();
			string text;
			if (PeekByte() == (byte)'"')
			{
				text = ReadStringBody();
				if (text == "NaN")
				{
					return double.NaN;
				}
				if (text == "Infinity")
				{
					return double.PositiveInfinity;
				}
				if (text == "-Infinity")
				{
					return double.NegativeInfinity;
				}
			}
			else
			{
				text = ReadNumericChars();
			}
			double d;
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				throw new TProtocolException(TProtocolException.INVALID_DATA, "Bad double '" + text + "'.");
			}
			return d;
		}

		private void ReadObjectStart()
		{
			ReadSeparator();
			Expect('{');
			PushContext(InObject);
		}

		private void ReadObjectEnd()
		{
			Expect('}');
			PopContext();
		}

		private void ReadArrayStart()
		{
			ReadSeparator();
			Expect('[');
			PushContext(InArray);
		}

		private void ReadArrayEnd()
		{
			Expect(']');
			PopContext();
		}

		private int ReadCount()
		{
			long count = ReadJSONInteger();
			if (count > int.MaxValue)
			{
				throw new TProtocolException(TProtocolException.SIZE_LIMIT, "Count too large: " + count);
			}
			CheckReadSize(count, 1);
			return (int)count;
		}

		public override TStruct ReadStructBegin()
		{
			ReadObjectStart();
			return new TStruct(string.Empty);
		}

		public override void ReadStructEnd()
		{
			ReadObjectEnd();
		}

		/// <summary>
		/// The struct's closing brace reads as the Stop field.
		/// </summary>
		public override TField ReadFieldBegin()
		{
			if (PeekByte() == (byte)'}')
			{
				return new TField(string.Empty, TType.Stop, 0);
			}
			long id = ReadJSONInteger();
			ReadObjectStart();
			TType type = TypeFromName(ReadJSONString());
			return new TField(string.Empty, type, (short)id);
		}

		public override void ReadFieldEnd()
		{
			ReadObjectEnd();
		}

		public override TMap ReadMapBegin()
		{
			ReadArrayStart();
			TType keyType = TypeFromName(ReadJSONString());
			TType valueType = TypeFromName(ReadJSONString());
			int count = ReadCount();
			ReadObjectStart();
			return new TMap(keyType, valueType, count);
		}

		public override void ReadMapEnd()
		{
			ReadObjectEnd();
			ReadArrayEnd();
		}

		public override TList ReadListBegin()
		{
			ReadArrayStart();
			TType elementType = TypeFromName(ReadJSONString());
			return new TList(elementType, ReadCount());
		}

		public override void ReadListEnd()
		{
			ReadArrayEnd();
		}

		public override TSet ReadSetBegin()
		{
			ReadArrayStart();
			TType elementType = TypeFromName(ReadJSONString());
			return new TSet(elementType, ReadCount());
		}

		public override void ReadSetEnd()
		{
			ReadArrayEnd();
		}

		public override bool ReadBool()
		{
			return ReadJSONInteger() != 0;
		}

		public override sbyte ReadByte()
		{
			return (sbyte)ReadJSONInteger();
		}

		public override short ReadI16()
		{
			return (short)ReadJSONInteger();
		}

		public override int ReadI32()
		{
			return (int)ReadJSONInteger();
		}

		public override long ReadI64()
		{
			return ReadJSONInteger();
		}

		public override double ReadDouble()
		{
			return ReadJSONDouble();
		}

		public override string ReadString()
		{
			return ReadJSONString();
		}

		/// <summary>
		/// Base64, with or without its padding.
		/// </summary>
		public override byte[] ReadBinary()
		{
			string text = ReadJSONString();
			while (text.Length % 4 != 0)
			{
				text += "=";
			}
			try
			{
				return Convert.FromBase64String(text);
			}
			catch (FormatException)
			{
				throw new TProtocolException(TProtocolException.INVALID_DATA, "Bad base64 value.");
			}
		}
	}
}
