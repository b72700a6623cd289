/*
 * Thrift transport exception that tags the failure with a kind from ExceptionType.
 */
using System;

namespace Thrift.Transport
{
    public class TTransportException : TException
    {
        protected ExceptionType type;

        public enum ExceptionType
        {
            Unknown,
            NotOpen,
            AlreadyOpen,
            TimedOut,
            EndOfFile
        }

        /// <summary>
        /// Constructors that take no type leave the field at the enum default, Unknown, because it
        /// is the first member and so has the value zero.
        /// </summary>
        public TTransportException()
                : base()
        {
        }

        public TTransportException(ExceptionType type)
                : this()
        {
            this.type = type;
        }

        public TTransportException(ExceptionType type, string message)
                : base(message)
        {
            this.type = type;
        }

        public TTransportException(string message)
                : base(message)
        {
        }

        public ExceptionType Type
        {
            get { return type; }
        }
    }
}
