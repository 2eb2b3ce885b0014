// Stand-in for the desktop host's FastData exception.
using System;
using System.Runtime.Serialization;

namespace Quest.FastData
{
    [Serializable]
    public class FastDataException : Exception
    {
        public FastDataException() { }
        public FastDataException(string message) : base(message) { }
        public FastDataException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>An ignorable exception lets the run go on after it is reported.</summary>
        public FastDataException(bool ignorable, string message) : base(message) { Ignorable = ignorable; }
        public bool Ignorable { get; private set; }
        protected FastDataException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
