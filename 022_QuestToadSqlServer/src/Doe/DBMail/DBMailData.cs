/*
 * Holds the Database Mail configuration being edited: six scalar settings shown in a property grid
 * under one category, plus hidden DataTables and dictionaries for profiles, accounts, users,
 * per-key account tables and per-key account data. Equality runs through the static Compare. It
 * first compares properties by reflection, skipping the names collected from CompareIgnore
 * attributes, then compares the ignored tables and dictionaries one by one and stops at the first
 * difference. CloneDeep builds on the base clone and swaps in copies of those tables and
 * dictionaries, so a clone can be edited without touching the source.
 */
using System;
using System.Linq;
using System.Data.SqlTypes;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Common.Attributes;

namespace Quest.Toad.SqlServer.Doe.DBMail
{
    public sealed class DBMailData : BaseGlobalizedObject, ICloneable
    {
        #region structures
        #endregion

        #region consts
        #endregion

        #region enums
        #endregion

        #region Fields_DBMailData
        /// <summary>
        /// Ignore list shared by every instance; it is built on first read of
        /// CompareIgnorePropertiesNames_DBMailData and reused after that.
        /// </summary>
        static private IList<string> s_ilstCompareIgnorePropertiesNames_DBMailData;

        /// <summary>
        /// Per-instance reference to the shared ignore list, filled lazily by the
        /// CompareIgnorePropertiesNames override.
        /// </summary>
        private IList<string> _ilstCompareIgnorePropertiesNames;

        private DataTable dtProfiles = null;
        /// <summary>
        /// One DataTable per int key, compared key by key in Compare and copied table by table in
        /// CloneDeep.
        /// </summary>
        private Dictionary<int, DataTable> dicndtProfilesAccounts = null;
        /// <summary>
        /// Account data per int key; each value is compared with DoeUtils.Compare and deep-cloned
        /// in CloneDeep.
        /// </summary>
        private Dictionary<int, DBMailAccountData> dicndtAccountsData = null;
        private DataTable dtAccounts = null;
        private int nRetryAttemptsNumber = 0;
        private int nRetryDelay = 0;
        private int nMaxFileSize = 0;
        private string sProhibitedFileExtentions = null;
        private int nMinExecuteLifetime = 0;
        private DataTable dtUsers = null;
        /// <summary>
        /// One DataTable per SqlBinary key. The property for it has no CompareIgnore attribute and
        /// is not compared separately in Compare.
        /// </summary>
        private Dictionary<SqlBinary, DataTable> dicsqlbindtUsersProfiles = null;
        private EnumLoggingLevelDBMail enumLoggingLevelDBMail = EnumLoggingLevelDBMail.Normal;
        #endregion

        #region Construction_DBMailData
        /// <summary>
        /// Only the visibility and editability defaults inherited from the base are set. All
        /// settings keep their field initializers: zero, null and Normal logging.
        /// </summary>
        public DBMailData()
        {
            this.DefaultVisible = true;
            this.DefaultEditable = true;
        }
        #endregion

        #region Properties_DBMailData
        [Browsable(false)]
        public static DBMailData Default
        {
            // Each read returns a new instance with only the logging level changed to Extended.
            // The numeric settings stay 0, unlike the values set by ResetToToadDefaultValues.
            get
            {
                DBMailData dbMailData = new DBMailData();
                dbMailData.LogginLevel = EnumLoggingLevelDBMail.Extended;
                return dbMailData;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        static private IList<string> CompareIgnorePropertiesNames_DBMailData
        {
            get
            {
                if (s_ilstCompareIgnorePropertiesNames_DBMailData == null)
                {
                    // Names are read from the attributes on this type, which include the
                    // CompareIgnore-marked tables and dictionaries below.
                    s_ilstCompareIgnorePropertiesNames_DBMailData = Quest.Toad.SqlServer.Common.Attributes.AttributesUtils.GetIgnoredPropertyNames(typeof(DBMailData));
                }
                return s_ilstCompareIgnorePropertiesNames_DBMailData;
            }
        }

        /// <summary>
        /// CompareIgnore keeps this table out of the reflective property comparison. Compare checks
        /// it separately with DoeUtils.Compare.
        /// </summary>
        [CompareIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable Profiles
        {
            get
            {
                return dtProfiles;
            }
            set
            {
                dtProfiles = value;
            }
        }

        [CompareIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<int, DataTable> ProfilesAccounts
        {
            get
            {
                return dicndtProfilesAccounts;
            }
            set
            {
                dicndtProfilesAccounts = value;
            }
        }

        [CompareIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable Accounts
        {
            get
            {
                return dtAccounts;
            }
            set
            {
                dtAccounts = value;
            }
        }

        [CompareIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<int, DBMailAccountData> AccountsData
        {
            get
            {
                return dicndtAccountsData;
            }
            set
            {
                dicndtAccountsData = value;
            }
        }

        /// <summary>
        /// Compare never checks the contents of this table, only whether its rows carry pending
        /// changes.
        /// </summary>
        [CompareIgnore, Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable Users
        {
            get
            {
                return dtUsers;
            }
            set
            {
                dtUsers = value;
            }
        }
        
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<SqlBinary, DataTable> UsersProfiles
        {
            get
            {
                return dicsqlbindtUsersProfiles;
            }
            set
            {
                dicsqlbindtUsersProfiles = value;
            }
        }

        /// <summary>
        /// PropertyOrder values 10 through 60 set the display order of the six settings within the
        /// category.
        /// </summary>
        [PropertyOrder(10)]
        [GlobalizedCategory(" General"), GlobalizedName("Account retry attempts")]
        public int RetryAttemptsNumber
        {
            get
            {
                return nRetryAttemptsNumber;
            }
            set
            {
                nRetryAttemptsNumber = value;
            }
        }

        [PropertyOrder(20)]
        [GlobalizedCategory(" General"), GlobalizedName("Account retry delay (sec)")]
        public int RetryDelay
        {
            get
            {
                return nRetryDelay;
            }
            set
            {
                nRetryDelay = value;
            }
        }

        [PropertyOrder(30)]
        [GlobalizedCategory(" General"), GlobalizedName("Maximum file size (bytes)")]
        public int MaxFileSize
        {
            get
            {
                return nMaxFileSize;
            }
            set
            {
                nMaxFileSize = value;
            }
        }

        [PropertyOrder(40)]
        [GlobalizedCategory(" General"), GlobalizedName("Prohibited attachment file extentions")]
        public string ProhibitedFileExtentions
        {
            get
            {
                return sProhibitedFileExtentions;
            }
            set
            {
                sProhibitedFileExtentions = value;
            }
        }

        [PropertyOrder(50)]
        [GlobalizedCategory(" General"), GlobalizedName("Database mail executable minimum lifetime (sec)")]
        public int MinExecuteLifetime
        {
            get
            {
                return nMinExecuteLifetime;
            }
            set
            {
                nMinExecuteLifetime = value;
            }
        }

        [PropertyOrder(60)]
        [GlobalizedCategory(" General"), GlobalizedName("Logging level")]
        public EnumLoggingLevelDBMail LogginLevel
        {
            get
            {
                return enumLoggingLevelDBMail;
            }
            set
            {
                enumLoggingLevelDBMail = value;
            }
        }
        #endregion

        #region Methods_DBMailData
        /// <summary>
        /// Overwrites only the six scalar settings. Profiles, accounts, users and the dictionaries
        /// are left as they are.
        /// </summary>
        public void ResetToToadDefaultValues()
        {
            this.RetryAttemptsNumber = 1;
            this.RetryDelay = 5000;
            this.MaxFileSize = 1000000;
            this.ProhibitedFileExtentions = "exe,dll,vbs,js";
            this.MinExecuteLifetime = 600;
            this.LogginLevel = EnumLoggingLevelDBMail.Extended;
        }
        #endregion

        #region IEquatable_DBMailData

        /// <summary>
        /// Returns the same list as the static property, so every instance reports the same ignore
        /// list to base-class logic.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CompareIgnore]
        public override IList<string> CompareIgnorePropertiesNames
        {
            get
            {
                if (_ilstCompareIgnorePropertiesNames == null)
                {
                    _ilstCompareIgnorePropertiesNames = CompareIgnorePropertiesNames_DBMailData;
                }
                return _ilstCompareIgnorePropertiesNames;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and return false at the first mismatch: properties,
        /// Profiles, Accounts, pending Users changes, ProfilesAccounts, then AccountsData.
        /// </summary>
        public static bool Compare(DBMailData dbMailData1, DBMailData dbMailData2)
        {
            // A null argument equals only another null.
            if (ReferenceEquals(dbMailData1, null) || ReferenceEquals(dbMailData2, null))
            {
                return ReferenceEquals(dbMailData1, dbMailData2);
            }

            // Compares every property not in the ignore list, so the six settings and
            // UsersProfiles take part here.
            bool bCompareResult = DoeUtils.EqualsByProperties(dbMailData1, dbMailData2, CompareIgnorePropertiesNames_DBMailData);

            if (!bCompareResult)
            {
                return bCompareResult;
            }

            // DoeUtils.Compare returns 0 for equal tables; any other result makes the objects
            // unequal.
            bCompareResult = DoeUtils.Compare(dbMailData1.Profiles, dbMailData2.Profiles) == 0;

            if (!bCompareResult)
            {
                return bCompareResult;
            }
            
            bCompareResult = DoeUtils.Compare(dbMailData1.Accounts, dbMailData2.Accounts) == 0;

            if (!bCompareResult)
            {
                return bCompareResult;
            }

            // This is not a comparison of Users between the two objects. If either Users table has
            // rows in Added, Deleted or Modified state, the result is false even when both tables
            // hold identical data.
            bCompareResult = !(DoeUtils.HasRowWState(dbMailData1.Users, DataRowState.Added | DataRowState.Deleted | DataRowState.Modified)) &&
                             !(DoeUtils.HasRowWState(dbMailData2.Users, DataRowState.Added | DataRowState.Deleted | DataRowState.Modified));

            if (!bCompareResult)
            {
                return bCompareResult;
            }

            // Entries are matched by key, and each pair of tables is compared through the lambda
            // with the same table comparison used above. The out result is discarded because only
            // the boolean is needed.
            bCompareResult = DoeUtils.Compare(dbMailData1.ProfilesAccounts, dbMailData2.ProfilesAccounts, (tvalue1Par, tvalue2Par) => DoeUtils.Compare(tvalue1Par, tvalue2Par) == 0, out _); // If there are modifications of accounts of newly added profile then profiles are different !!!

            if (!bCompareResult)
            {
                return bCompareResult;
            }

            // AccountsData is the last check, so its result is returned directly.
            bCompareResult = DoeUtils.Compare(dbMailData1.AccountsData, dbMailData2.AccountsData, (tvalue1Par, tvalue2Par) => DoeUtils.Compare(tvalue1Par, tvalue2Par) == 0, out _); // If there are modifications of accounts of some existing profile then profiles are different !!!

            return bCompareResult;
        }

        /// <summary>
        /// A static overload that routes to Compare, so two null arguments count as equal.
        /// </summary>
        static public bool Equals(DBMailData dbMailDataSource, DBMailData dbMailDataTarget)
        {
            return Compare(dbMailDataSource, dbMailDataTarget);
        }

        public bool Equals(DBMailData dbMailData)
        {
            return Compare(this, dbMailData);
        }

        /// <summary>
        /// Any argument that is null or not a DBMailData yields false before Compare runs.
        /// </summary>
        public override bool Equals(object odbMailData)
        {
            bool bCompareResult = false;
            DBMailData dbMailDataTarget = odbMailData as DBMailData;

            bCompareResult = !ReferenceEquals(dbMailDataTarget, null);
            if (bCompareResult)
            {
                bCompareResult = this.Equals(dbMailDataTarget);
            }

            return bCompareResult;
        }

        public override int GetHashCode()
        {
            // The hash is built from properties through DoeUtils. The tables and dictionaries that
            // Compare checks separately are not added to it here.
            int nHash = DoeUtils.GetHashCodeByProperties(this);
            return nHash;
        }

        /// <summary>
        /// Routes through Compare rather than reference equality, so a == b checks content and null
        /// == null is true.
        /// </summary>
        static public bool operator ==(DBMailData dbMailDataSource, DBMailData dbMailDataTarget)
        {
            return DBMailData.Equals(dbMailDataSource, dbMailDataTarget);
        }

        static public bool operator !=(DBMailData dbMailDataSource, DBMailData dbMailDataTarget)
        {
            // Defined as the negation of ==, so the two operators always agree.
            return !(dbMailDataSource == dbMailDataTarget);
        }

        public object Clone()
        {
            // ICloneable entry point; it returns the same deep copy as CloneDeep.
            return this.CloneDeep();
        }
        #endregion

        #region ICloneable
#pragma warning disable 0108
        /// <summary>
        /// The base clone is cast back to DBMailData, and then each table and dictionary is
        /// replaced. DataTable.Copy duplicates structure and rows, so the copy and the source share
        /// no tables. Null members stay null.
        /// </summary>
        public override BaseGlobalizedObject CloneDeep()
        {
            DBMailData dbMailData = (DBMailData)(base.CloneDeep()); 
            dbMailData.Profiles = (this.Profiles == null) ? null : this.Profiles.Copy();
            // The new dictionary is sized to the source count and then filled with copied tables
            // in the loop below.
            dbMailData.ProfilesAccounts = (this.ProfilesAccounts == null) ? null : new Dictionary<int, DataTable>(this.ProfilesAccounts.Count);
            if (this.ProfilesAccounts != null)
            {
                foreach (KeyValuePair<int, DataTable> kvp in this.ProfilesAccounts)
                {
                    dbMailData.ProfilesAccounts.Add(kvp.Key, kvp.Value.Copy());
                }
            }
            dbMailData.Accounts = (this.Accounts == null) ? null : this.Accounts.Copy();
            dbMailData.AccountsData = (this.AccountsData == null) ? null : new Dictionary<int, DBMailAccountData>(this.AccountsData.Count);
            if (this.AccountsData != null)
            {
                foreach (KeyValuePair<int, DBMailAccountData> kvp in this.AccountsData)
                {
                    // Each account entry is deep-cloned through its own CloneDeep, so edits to the
                    // clone's account data do not reach the source.
                    dbMailData.AccountsData.Add(kvp.Key, (DBMailAccountData)kvp.Value.CloneDeep());
                }
            }
            // Users is copied like Profiles and Accounts, so pending row states travel with the
            // copy. Those row states matter to Compare.
            dbMailData.Users = (this.Users == null) ? null : this.Users.Copy();
            return dbMailData;
        }
#pragma warning restore 0108
        #endregion
    }
}
