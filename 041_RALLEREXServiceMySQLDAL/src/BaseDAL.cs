/*
 * The shared base for the data access classes. On first access it creates one DBHelper per
 * instance from the UseSpecialUser and UseInternalPort flags, and flag changes after that are
 * pushed into the existing helper. It also creates an audit log DAL lazily for subclasses to log
 * through.
 */
using RALLEREXService.DBConnector;
using RALLEREXService.IDAL;

namespace RALLEREXService.MySQLDAL
{
    public abstract class BaseDAL : IConnectionInfo
    {
        protected bool UseRallerexAppserverUser = true;

        /// <summary>
        /// The database that holds the hub's metadata views the object queries read.
        /// </summary>
        protected const string MetaDataDatabaseName = Connector.HubInformationSchema;
        private IAuditLogDAL _logDal;
        protected IAuditLogDAL AuditLogDal
        {
            get
            {
                if (_logDal == null)
                {
                    _logDal = new AuditLogDAL();
                    // The audit DAL copies UseSpecialUser only at this moment, so set the flag
                    // before first use; later changes on this instance do not reach it.
                    _logDal.UseSpecialUser = this.UseSpecialUser;
                }
                return _logDal;
            }
        }

        bool _useSpecialUser;
        public bool UseSpecialUser
        {
            get { return _useSpecialUser; }
            set
            {
                _useSpecialUser = value;
                // This only updates a helper that already exists; if there is none yet, the
                // DBHelper getter builds one from the current flag.
                if (_dbHelper != null)
                {
                    _dbHelper.UseRallerexAppServerConnect = _useSpecialUser;
                }
            }
        }

        bool _useInternalPort;
        public bool UseInternalPort
        {
            get { return _useInternalPort; }
            set 
            { 
                _useInternalPort = value;
                if(_dbHelper != null)
                {
                    _dbHelper.UseInternalPort = _useInternalPort;
                }
            }
        }

        DBHelper _dbHelper;
        public DBHelper DBHelper
        {
            get 
            {
                if (_dbHelper == null)
                {
                    // The helper is built on first access from the flags as they are then. A
                    // helper assigned through the setter is used as it is, without the flags being
                    // applied.
                    _dbHelper = new DBHelper(UseSpecialUser, UseInternalPort);
                }
                return _dbHelper;
            }
            set { _dbHelper = value; }
        }
    }
}
