/*
 * Exception types for the DB2 model. Each CNS2ModelException subclass overrides Message to return
 * resource text, either built once in its constructor (TextParserException,
 * ApplicationExceptionCNS2) or read on each access (CannotFindOwnerObjectException). Their base
 * constructor gets no message. TOADDB2UtilityException instead passes its text and inner exception
 * straight to ApplicationException.
 */
using System;

namespace DorleRia.Schema.DB2.DBModel
{
    public class TOADDB2UtilityException : ApplicationException
    {
        public TOADDB2UtilityException(string sText, Exception innerException) : base(sText, innerException)
        {
        }
    }

    public abstract class CNS2ModelException : ApplicationException
    {
        protected CNS2ModelException() { }
    }

    public class TextParserException : CNS2ModelException
    {
        protected string m_sMessage;
        public TextParserException(string sText)
        {
            // sText is inserted into the resource format string.
            m_sMessage = string.Format(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_ErorParsingText, sText);
        }

        public override string Message
        {
            get
            {
                return m_sMessage;
            }
        }
    }

    public class ApplicationExceptionCNS2 : CNS2ModelException
    {
        protected string m_sMessage;

        protected ApplicationExceptionCNS2()
        {
        }

        public ApplicationExceptionCNS2(string sMessageId, params object[] parms) : this()
        {
            // The message id and the params are handed to PLHelper.GetResString.
            m_sMessage = PLHelper.GetResString(sMessageId, parms);
        }

        public override string Message
        {
            get
            {
                return m_sMessage;
            }
        }
    }

    public class CannotFindOwnerObjectException : CNS2ModelException
    {
        #region Overrides of CNS2ModelException

        public override string Message => DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_CannotFindOwnerObject;

        #endregion
    }
}
