/*
 * Exception for chart failures that carries a ChartExceptionType and a LogError flag. LogError
 * starts false, since no constructor sets it.
 */
using System;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model.Exceptions
{
    public class ChartCustomException : QuestException
    {
        private ChartExceptionType m_ExceptionType;
        private Boolean m_logError;

        public Boolean LogError
        {
            get
            {
                return m_logError;
            }
            set
            {
                m_logError = value;
            }
        }

        public ChartExceptionType ExceptionType
        {
            get
            {
                return m_ExceptionType;
            }
            set
            {
                m_ExceptionType = value;
            }
        }

        // Constructors:
        public ChartCustomException()
        {
        }

        public ChartCustomException(ChartExceptionType Type)
        {
            ExceptionType = Type;
        }

        /// <summary>
        /// Only this constructor passes a message to the QuestException base; the others leave the
        /// base message at its default.
        /// </summary>
        public ChartCustomException(ChartExceptionType Type, string Message) : base(Message)
        {
            ExceptionType = Type;
        }
   }
}
