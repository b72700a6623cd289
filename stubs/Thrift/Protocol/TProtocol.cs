// Stand-in for Apache Thrift's synchronous C# runtime (Thrift.Protocol.TProtocol): the base of the wire protocols, written for this project.
using System;
using System.Text;
using Thrift.Transport;

namespace Thrift.Protocol
{
	/// <summary>
	/// Turns Thrift values into bytes on a transport and back. Generated Read/Write code calls these in the order of the struct's fields.
	/// </summary>
	public abstract class TProtocol
	{
		protected TTransport trans;

		protected TProtocol(TTransport trans)
		{
			this.trans = trans;
		}

		public TTransport Transport
		{
			get { return trans; }
		}

		public abstract void WriteStructBegin(TStruct struc);
		public abstract void WriteStructEnd();
		public abstract void WriteFieldBegin(TField field);
		public abstract void WriteFieldEnd();
		public abstract void WriteFieldStop();
		public abstract void WriteMapBegin(TMap map);
		public abstract void WriteMapEnd();
		public abstract void WriteListBegin(TList list);
		public abstract void WriteListEnd();
		public abstract void WriteSetBegin(TSet set);
		public abstract void WriteSetEnd();
		public abstract void WriteBool(bool b);
		public abstract void WriteByte(sbyte b);
		public abstract void WriteI16(short i16);
		public abstract void WriteI32(int i32);
		public abstract void WriteI64(long i64);
		public abstract void WriteDouble(double d);
		public abstract void WriteBinary(byte[] b);

		/// <summary>
		/// Strings go on the wire as their UTF-8 bytes; a null string is written as an empty one.
		/// </summary>
		public virtual void WriteString(string s)
		{
			WriteBinary(Encoding.UTF8.GetBytes(s ?? string.Empty));
		}

		public abstract TStruct ReadStructBegin();
		public abstract void ReadStructEnd();
		public abstract TField ReadFieldBegin();
		public abstract void ReadFieldEnd();
		public abstract TMap ReadMapBegin();
		public abstract void ReadMapEnd();
		public abstract TList ReadListBegin();
		public abstract void ReadListEnd();
		public abstract TSet ReadSetBegin();
		public abstract void ReadSetEnd();
		public abstract bool ReadBool();
		public abstract sbyte ReadByte();
		public abstract short ReadI16();
		public abstract int ReadI32();
		public abstract long ReadI64();
		public abstract double ReadDouble();
		public abstract byte[] ReadBinary();

		public virtual string ReadString()
		{
			return Encoding.UTF8.GetString(ReadBinary());
		}

		/// <summary>
		/// Refuses a negative size, or one larger than the bytes the transport still holds (when it can tell).
		/// </summary>
		protected void CheckReadSize(long size, long minBytesEach)
		{
			if (size < 0)
			{
				throw new TProtocolException(TProtocolException.NEGATIVE_SIZE, "Negative size: " + size);
			}
			long remaining = trans.BytesRemaining;
			if (remaining >= 0 && size * minBytesEach > remaining)
			{
				throw new TProtocolException(TProtocolException.SIZE_LIMIT, "Size " + size + " is more than the " + remaining + " bytes left.");
			}
		}
	}
}
