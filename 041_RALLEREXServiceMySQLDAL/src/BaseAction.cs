/*
 * A template for a database action. Process runs Validate and returns quietly if it is false;
 * otherwise it runs DoProcess. It rethrows a TICDBException as it is and wraps any other exception
 * in one with FatalDatabaseOperation status, keeping the original as the inner exception.
 */
using System;
using System.Reflection;
using log4net;
using RALLEREXService.Common.Enums;
using RALLEREXService.Common.Exception;
using RALLEREXService.DBConnector;

namespace RALLEREXService.MySQLDAL
{
    public abstract class BaseAction
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public object Response
        {
            get;
            set;
        }
        public void Process()
        {
            try
            {
                if (!(Validate()))
                {
                    return;
                }
                DoProcess();
            }
            catch (TICDBException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new TICDBException(e.Message, DBStatusCode.FatalDatabaseOperation, e);
            }
        }

        protected abstract void DoProcess();
        
        /// <summary>
        /// By default every action is accepted; an override can return false to skip DoProcess
        /// without raising an error.
        /// </summary>
        protected virtual bool Validate()
        {
            return true;
        }
    }
}
