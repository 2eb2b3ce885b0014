/*
 * Exception for JDWP failures that keeps the numeric error code and, when built from a code, uses
 * the text JdwpHelper gives for it as its message. The other constructors leave the code at 0 and
 * fall back to the base message. ErrorType turns the code into the error enumeration.
 */
using System;
using System.Drawing;
using Quest.Toad.Exceptions;

namespace Quest.Toad.Oracle.Debugger.Exceptions
{
    /// <summary>
    /// Represents error conditions returned by the JDWP interface.
    /// </summary>
    public class JdwpException : InformationException
    {
        private long errorCode = 0;
        private string message = null;

        public JdwpException() : base() {}
        public JdwpException(long errorCode)
        {
   	        this.errorCode = errorCode;
			this.message = JdwpHelper.GetErrorMessage(errorCode);
        }
        public JdwpException(string message, Exception innerException) 
            : base(SystemIcons.Error, message, innerException) {}

        public override string Message 
        { 
            get 
            {
                // Only the error code constructor sets message, so the other constructors report
                // the base message.
                if (message == null)
                {
                    return base.Message;
                }
                else
                {
					return this.message;
                }
            }
        }

        /// <summary>
        /// Returns the JDWP error code that resulted in the current exception.
        /// </summary>
        public long ErrorCode 
        {
            get { return errorCode; }
        }

        internal Quest.Toad.Oracle.Debugger.Enums.ErrorType ErrorType
        {
            get
            {
                // A code with no matching enum member maps to JDWP_ERR_UNDEFINED instead of an
                // unnamed value.
                if (Enum.IsDefined(typeof(Quest.Toad.Oracle.Debugger.Enums.ErrorType), (int)errorCode))
                {
                    return (Quest.Toad.Oracle.Debugger.Enums.ErrorType)errorCode;
                }
                return Quest.Toad.Oracle.Debugger.Enums.ErrorType.JDWP_ERR_UNDEFINED;
            }
        }
    }
}
