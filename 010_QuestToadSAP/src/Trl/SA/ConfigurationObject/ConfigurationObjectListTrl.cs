/*
 * Lists full-text configuration objects for IQ and SQL Anywhere connections and turns each result
 * row into a ConfigurationObjectTrl. Init must run before the list is used, because it puts the
 * query text on the shared static Sql; the constructor then points this node at that Sql.
 * CreateTrl reads the name and owner columns of a row, and EncapsulateData wraps loaded data in a
 * DBObjectLiveCache. ExtraColumnsAvailable offers optional grid columns whose keys are positions
 * in the same query's select list, so the query and that list must change together.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.Base;
using System.Text;
using System.Collections.Generic;


namespace Quest.Toad.SAP.Trl.SA.ConfigurationObject
{
    public sealed class ConfigurationObjectListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ISupportScheduleJob
    {
        /// <summary>
        /// Shared by every instance; Init adds the same query text for IQ 15.0.0 and SQL Anywhere
        /// 9.0.0.
        /// </summary>
        public static readonly Sql SqlListConfigurationObjects = new Sql(typeof(ConfigurationObjectListTrl), "SqlListConfigurationObjects", "List configuration objects");

        public ConfigurationObjectListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ConfigurationObjectListTrl), database, null, null, null, conn), conn)
        {

            Sql = SqlListConfigurationObjects;
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Null columns leave an empty string, so the new node never gets a null name or owner.
            string name = string.Empty;
            string owner = string.Empty;

            if (row["text_config_name"] != null)
            {
                name = row["text_config_name"].ToString();
            }
            if (row["user_name"] != null)
            {
                owner = row["user_name"].ToString();
            }

            ConfigurationObjectData data = new ConfigurationObjectData()
            {
                ConfigurationObjectOwner = owner
            };


            // Parser.Schema comes from the string node built in the constructor; the owner goes
            // both as an argument and inside data.
            ConfigurationObjectTrl ret = new ConfigurationObjectTrl(this.Parser.Schema, name, owner, data, this.Connection);
            return ret;
        }

        public static void Init()
        {
            StringBuilder sqlSb = new StringBuilder();

            // The inner join to SYSUSER on creator gives every row an owner name, and the left
            // outer join to SYSREMARK keeps configurations without remarks, with remarks left
            // null. term_breaker 0 shows as GENERIC and any other value as NGRAM. Collation shows
            // the database's actual collation: 'char_collation' reads DB_PROPERTY('Collation'),
            // and any other value reads NcharCollation. Sorting by name and then owner keeps
            // same-named configurations of different owners together.
            sqlSb.AppendLine(@"SELECT
                      C.object_id, C.creator, C.text_config_name, U.user_name, 
                      case C.term_breaker when 0 then 'GENERIC' else 'NGRAM' end as term_breaker, 
                      C.min_term_length, C.max_term_length, C.external_term_breaker, C.prefilter,  
                      /*case C.collation when 'char_collation' then 'default_char' else 'default_nchar' end as collation, */
case C.collation when 'char_collation' then DB_PROPERTY('Collation') else DB_PROPERTY('NcharCollation') end as collation, 
                      C.char_stoplist, C.nchar_stoplist, R.remarks  
                      FROM SYS.SYSTEXTCONFIG C JOIN SYS.SYSUSER U ON U.user_id = C.creator 
                      LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = C.object_id  
                      ORDER BY C.text_config_name, U.user_name;");

            SqlListConfigurationObjects.Add(sqlSb.ToString(), "IQ", "15.0.0");
            SqlListConfigurationObjects.Add(sqlSb.ToString(), "SQLAnywhere", "9.0.0");
        }


        #region ITrlImages implementation

        public int ImageIndex { get { return (int)DBObjectNodeType.Configuarion; } }
        public int SelectedImageIndex { get { return ImageIndex; } }
        public int StateImageIndex { get { return -1; } }

        #endregion

        #region BaseTrl implementation

        public override string Description { get { return Global.GetString("List of configuration objects"); } }

        public override string Name { get { return Global.GetString("Text Config Objects"); } }

        #endregion

        #region ITrlImages members

        public bool InSchema { get { return true; } }

        public string ParentDescription { get { return null; } }

        public string SubFolder { get { return null; } }

        #endregion


        #region BaseSqlTrl overrides

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region ITrlExtraColumnsAvailable members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Keys are zero-based positions in Init's select list. For example, "3" is
                // user_name, "9" is the collation expression and "12" is remarks, so stoplists 10
                // and 11 are never offered. A new list is built on each read.
                List<TrlExtraColumn> extraColAvailable = new List<TrlExtraColumn>{
                      new SimpleExtraColumn(Global.GetString("Owner"), "3", true),
                     new SimpleExtraColumn(Global.GetString("Term Breaker"), "4", false),
                      new SimpleExtraColumn(Global.GetString("Mini Term Length"), "5", false),
                      new SimpleExtraColumn(Global.GetString("Maxi Term Length"), "6", false),
                       new SimpleExtraColumn(Global.GetString("External Term Breaker"), "7", false),
                       new SimpleExtraColumn(Global.GetString("External Prefilter"), "8", false),
                      new SimpleExtraColumn(Global.GetString("Collation"), "9", false),
                      new SimpleExtraColumn(Global.GetString("Comment"), "12", false)
                };
                return extraColAvailable;
            }
        }

        #endregion

     #region Implementation of ISupportScheduleJob

     /// <summary>
     /// Always returns true.
     /// </summary>
     public bool IsSupportScheduleJob()
     {
         return true;
     }

     #endregion
    }
}
