// Stand-in for Devart dotConnect for Oracle (not served): only the members the Oracle parts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.Serialization;

namespace Devart.Data.Oracle
{
    [Serializable]
    public class OracleException : DbException
    {
        private readonly OracleErrorCollection errors = new OracleErrorCollection();

        public OracleException() { }

        public OracleException(string message) : base(message) { }

        public OracleException(int code, string message) : base(message)
        {
            Code = code;
            errors.Add(new OracleError(code, message));
        }

        public OracleException(string message, Exception innerException) : base(message, innerException) { }

        protected OracleException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Code = info.GetInt32("OraCode");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("OraCode", Code);
        }

        /// <summary>The ORA- number.</summary>
        public int Code { get; }

        public override int ErrorCode => Code;

        public OracleErrorCollection Errors => errors;

        /// <summary>
        /// The stub only stores what a caller assigns, so Offset stays 0 unless set by hand. The
        /// real driver fills it with the position in the SQL text where the error occurred.
        /// </summary>
        public int Offset { get; set; }

        public int ArrayBindCount { get; set; }

        public int ArrayBindIndex { get; set; }
    }

    [Serializable]
    public class OracleError
    {
        public OracleError(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; }

        public string Message { get; }

        public int ArrayBindIndex { get; set; }

        public override string ToString() => Message;
    }

    [Serializable]
    public class OracleErrorCollection : IEnumerable<OracleError>, System.Collections.ICollection
    {
        void System.Collections.ICollection.CopyTo(Array array, int index) { ((System.Collections.ICollection)items).CopyTo(array, index); }
        bool System.Collections.ICollection.IsSynchronized => false;
        object System.Collections.ICollection.SyncRoot => items;
        private readonly List<OracleError> items = new List<OracleError>();

        public int Count => items.Count;

        public OracleError this[int index] => items[index];

        internal void Add(OracleError error) => items.Add(error);

        public IEnumerator<OracleError> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    [Serializable]
    public class OracleConversionException : Exception
    {
        public OracleConversionException(string message) : base(message) { }
    }

    public class OracleInfoMessageEventArgs : EventArgs
    {
        public OracleInfoMessageEventArgs(string message, int code = 0)
        {
            Message = message;
            Code = code;
        }

        public string Message { get; }

        public int Code { get; }

        public OracleErrorCollection Errors { get; } = new OracleErrorCollection();
    }

    public delegate void OracleInfoMessageEventHandler(object sender, OracleInfoMessageEventArgs e);
}

namespace Devart.Data.Oracle
{
    /// <summary>Reading a fetched block of rows failed inside the client (too large a fetch size).</summary>
    [Serializable]
    public class OracleInternalReadException : Exception
    {
        public OracleInternalReadException(string message) : base(message) { }
        public OracleInternalReadException(string message, Exception innerException) : base(message, innerException) { }
    }
}
