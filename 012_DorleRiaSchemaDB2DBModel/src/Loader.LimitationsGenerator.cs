/*
 * Holds the settings for generating DB2 limitations: which DB2 flavour is targeted, the root
 * manager, and flags for permissions, table constraints and packages. Only db2UDB and db2ZOS are
 * accepted, both in the constructors and in the DBType setter; any other value throws
 * ArgumentException.
 */
using System;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public sealed partial class CNS2Loader : CNSLoader
    {
        public partial class LimitationsGenerator
        {
            private bool m_bPermissionsUnderUsers;
            /// <summary>
            /// The initializer is overwritten by every constructor, since each one either assigns
            /// indDB or throws.
            /// </summary>
            private DBInd m_indDB = DBInd.db2UDB;
            private readonly ICNSRootManager m_iRootManager;


            public LimitationsGenerator(DBInd indDB, ICNSRootManager rootManager)
            {
                // The root manager is stored only when the database kind is valid; otherwise
                // construction fails before anything is assigned.
                switch (indDB)
                {
                    case DBInd.db2UDB:
                    case DBInd.db2ZOS:
                        m_iRootManager = rootManager;
                        m_indDB = indDB;
                        break;
                    default:
                        throw new ArgumentException("indDB");
                }
            }

            /// <summary>
            /// Runs the validating constructor first, then sets the permissions flag, which
            /// otherwise stays false.
            /// </summary>
            public LimitationsGenerator(DBInd indDB, bool bPermissionsUnderUsers, ICNSRootManager rootManager):this(indDB, rootManager)
            {
                m_bPermissionsUnderUsers = bPermissionsUnderUsers;
            }

            /// <summary>
            /// return database provider 
            /// </summary>
            public DBInd DBType
            {
                get { return m_indDB; }
                set
                {
                    // A rejected value throws before assignment, so the previous database kind is
                    // kept.
                    switch (value)
                    {
                        case DBInd.db2UDB:
                        case DBInd.db2ZOS:

                            m_indDB = value;
                            break;
                        default:
                            throw new ArgumentException("value");
                    }
                }
            }

            /// <summary>
            /// if true - permissions under right user, else under right db schema
            /// </summary>
            public bool PermissionsUnderUsers
            {
                get => m_bPermissionsUnderUsers;
                set => m_bPermissionsUnderUsers = value;
            }

            /// <summary>
            /// Defaults to false, unlike the package and permission flags below.
            /// </summary>
            private bool getConstraintsForTables;
            public bool GetConstraintsForTables
            {
                get => getConstraintsForTables;
                set => getConstraintsForTables = value;
            }

            /// <summary>
            /// Defaults to true and can be turned off after construction.
            /// </summary>
            private bool m_bCatchPackages = true;
            public bool CatchPackages
            {
                get { return m_bCatchPackages; }
                set { m_bCatchPackages = value; }
            }

            /// <summary>
            /// Defaults to true, like CatchPackages, and no constructor sets it.
            /// </summary>
            private bool m_bCatchPermissions = true;
            public bool CatchPermissions
            {
                get { return m_bCatchPermissions; }
                set { m_bCatchPermissions = value; }
            }
        }
    }
}
