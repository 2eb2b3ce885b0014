/*
 * Represents one DB2 special register as a tree node whose only child shows that register's
 * current value. CreateTlrCollection builds that child through CreateRegisterPropertiesTrl, which
 * wraps the shared Properties Sql in a ShowListTrl viewed through ObjectInfoViewControl. The
 * register name parsed from the uri is the only query parameter. Init must run first to build that
 * Sql, or the child gets a null Sql. The description is always derived from Location, so assigning
 * to it changes nothing.
 */
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.SpecialRegisters
{
    /// <summary>
    /// Special Register object TRL.
    /// </summary>
    public sealed class SpecialRegistersTrl : DB2ObjectTrl
    {
        /// <summary>
        /// Built by Init and shared by all instances.
        /// </summary>
        static Sql sqlRegisterProperties;

        /// <summary>
        /// Creates the <see cref="TrlCollection"/> with the elements shown in the <see cref="SpecialRegisters"/>.
        /// </summary>
        /// <returns><see cref="TrlCollection"/>.</returns>
        protected internal override TrlCollection CreateTlrCollection()
        {
            // The single child sits at Location/PROPERTIES and reuses this node's computed
            // description, e.g. "Register CURRENT SCHEMA".
            return new TrlCollection(
                CreateRegisterPropertiesTrl(
                    Location + "/PROPERTIES", Connection,
                    Description
                )
            );
        }

        #region Constructors

        /// <summary>
        /// Creates a <see cref="SpecialRegistersTrl"/> object.
        /// </summary>
        public SpecialRegistersTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 272;
        }

        #endregion

        #region TRL Creation

        /// <summary>
        /// Creates a TRL for the special register properties.
        /// </summary>
        /// <returns>TRL to obtain special register properties.</returns>
        public static ITrl CreateRegisterPropertiesTrl(string uri, IConnection conn, string description)
        {
            // ObjectInfoViewControl.CreateControl is passed in as the factory for the list's view.
            var trl = new ShowListTrl(
                          uri, conn, ObjectInfoViewControl.CreateControl,
                          null
                      );
            // The uri's DatabaseObject has to equal a Register value in the query exactly, such as
            // CURRENT SCHEMA. Any other name matches no row, so the list comes back empty.
            var parser = new TrlParser(uri);

            trl.Sql = sqlRegisterProperties;
            trl.Name = Global.GetString("Properties");
            trl.Description = description;
            // One parameter fills the single ? marker in the query.
            trl.Parameters = new object[] { parser.DatabaseObject };

            return trl;
        }

        #endregion

        #region SQL

        /// <summary>
        /// Initializes SQLs used in this namespace.
        /// </summary>
        public static void Init()
        {
            // Builds a constant table of 26 rows, each pairing a register name with its live value
            // and a fixed Yes/No Updateable flag. Non-character registers such as CURRENT DATE or
            // CURRENT LOCK TIMEOUT are cast through char to varchar(128), so every Value in the
            // VALUES list has a character type. The names are all distinct, so filtering on
            // Register = ? yields at most one row. The text is registered only for "DB2" 8.1.
            sqlRegisterProperties = new Sql(
                typeof(SpecialRegistersTrl), "Properties", "Properties",
                "with temp1 (Register, Value, Updateable) AS ( VALUES "
                    + "('CURRENT CLIENT_ACCTNG',CURRENT CLIENT_ACCTNG,'No'), "
                    + " ('CURRENT CLIENT_APPLNAME',CURRENT CLIENT_APPLNAME, 'No'), "
                    + " ('CURRENT CLIENT_USERID',CURRENT CLIENT_USERID, 'No'), "
                    + " ('CURRENT CLIENT_WRKSTNNAME', CURRENT CLIENT_WRKSTNNAME, 'No'), "
                    + " ('CURRENT DATE', cast(char(CURRENT DATE) as varchar(128)), 'No'), "
                    + " ('CURRENT DBPARTITIONNUM', cast(char(CURRENT DBPARTITIONNUM) as varchar(128)), 'No'), "
                    + " ('CURRENT DEFAULT TRANSFORM GROUP', cast(char(CURRENT DEFAULT TRANSFORM GROUP) as varchar(128)), 'Yes'), "
                    + " ('CURRENT DEGREE', cast(char(CURRENT DEGREE)  as varchar(128)), 'Yes'), "
                    + " ('CURRENT EXPLAIN MODE',CURRENT EXPLAIN MODE, 'Yes'), "
                    + " ('CURRENT EXPLAIN SNAPSHOT',CURRENT EXPLAIN SNAPSHOT, 'Yes'), "
                    + " ('CURRENT ISOLATION', CURRENT ISOLATION, 'Yes'), "
                    + " ('CURRENT LOCK TIMEOUT', cast(char(CURRENT LOCK TIMEOUT) as varchar(128)), 'Yes'), "
                    + " ('CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION',CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION, 'Yes'), "
                    + " ('CURRENT PACKAGE PATH',CURRENT PACKAGE PATH, 'Yes'), "
                    + " ('CURRENT PATH',CURRENT PATH,'Yes'), "
                    + " ('CURRENT QUERY OPTIMIZATION', cast(char(CURRENT QUERY OPTIMIZATION)  as varchar(128)), 'Yes'), "
                    + " ('CURRENT REFRESH AGE',cast(char(CURRENT REFRESH AGE) as varchar(128)), 'Yes'), "
                    + " ('CURRENT SCHEMA', CURRENT SCHEMA, 'Yes'), "
                    + " ('CURRENT SERVER', CURRENT SERVER, 'No'), "
                    + " ('CURRENT TIME', cast(char(CURRENT TIME) as varchar(128)), 'No'), "
                    + " ('CURRENT TIMESTAMP', cast(char(CURRENT TIMESTAMP) as varchar(128)), 'No'), "
                    + " ('CURRENT TIMEZONE',  cast(char(CURRENT TIMEZONE) as varchar(128)), 'No'), "
                    + "('CURRENT USER', CURRENT USER, 'No'), "
                    + " ('SESSION_USER', SESSION_USER, 'Yes'), "
                    + " ('SYSTEM_USER',  SYSTEM_USER, 'No'), "
                    + "('USER', USER, 'Yes') "
                    + " ) "
                    + "SELECT Register,Value,Updateable"
                    + " from temp1 where Register = ? For fetch only with UR",
                "DB2", "8.1"
            );
        }

        #endregion

        #region Overrides

        public override string Description
        {
            get
            {
                // Location is parsed on every read; a node for CURRENT PATH yields "Register
                // CURRENT PATH", formatted through Global.GetString.
                var pts = new TrlParser(Location);

                return Global.GetString("Register {0}", pts.DatabaseObject);
            }
            // The setter discards the value, so base-class or caller assignments cannot change
            // what the getter returns.
            set
            {
                // Can't set description here
            }
        }

        #endregion
    }


}
