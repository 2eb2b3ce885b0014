/*
 * Serializable exception type derived from BaseException. Its three constructors only forward an
 * optional message and inner exception to the base and add no state of their own.
 */
using System;

using Quest.Toad.Exceptions;
using Quest.Toad.SqlServer.Common;


namespace Quest.Toad.SqlServer.Doe.Common.QP5Parser
{
    [Serializable]
    public sealed class QP5ParserWrappingException : BaseException
    {
        public QP5ParserWrappingException(){}

        public QP5ParserWrappingException(string message) 
            : base(message){}

        public QP5ParserWrappingException(string message, Exception innerException) 
            : base(message, innerException){}
    }
}
