/*
 * Lists the rules of one database as child nodes, leaving out objects registered as constraints.
 * Init registers the query for ASE. The base class runs it and calls CreateTrl for each result
 * row, which turns the id, name and owner columns into a RuleTrl carrying a RuleData. Extra
 * columns refer to the same result by column position, and EncapsulateData wraps the fetched data
 * in a live object cache.
 */
using System.Collections.Generic;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Rule
{
    public sealed class RuleListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource
    {
    	
        private readonly string _database;

        /// <summary>
        /// Filled by Init with the SQL registered per server type and version.
        /// </summary>
        private static readonly Sql ListRules = new Sql(typeof(RuleListTrl), "Rules", "List Rules for a table");

        public RuleListTrl(string database, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(RuleListTrl), database, null, null, null, conn), conn)
        {
            _database = database;
            Sql = ListRules;
        }

        /// <summary>
        /// Reads columns by position: 0 is the id, 1 the name, 2 the owner. Null cells keep the
        /// defaults (0 and empty strings), and an id that fails to parse also stays 0, so a cell
        /// holding "abc" gives ID 0.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            double id = 0;
            string rule = string.Empty;
            string owner = string.Empty;

            if (row[0] != null)
            {
                double.TryParse(row[0] + "", out id);
            }

            if (row[1] != null)
            {
                rule = row[1] + "";
            }
            if (row[2] != null)
            {
                owner = row[2] + "";
            }

            RuleData data = new RuleData {ID = id};

            return new RuleTrl(_database, rule, owner, data, Connection);
        }

        public static void Init()
        {
            // The subquery drops objects whose id appears as a constraint in sysconstraints, so
            // only standalone rules are listed, sorted by name.
            ListRules.Add("select so.id, so.name, user_name(so.uid) 'owner', so.crdate as CreationDate FROM sysobjects so WHERE so.type = 'R' and so.id not in(select constrid from sysconstraints) order by so.name asc", "ASE", "11.0.0");
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            // Same image index as RuleTrl, so list and rule nodes share an icon.
            get { return 127; }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        public override string Description
        {
            get { return Global.GetString("List of Rules"); }
        }

        public override string Name
        {
            get { return Global.GetString("Rules"); }
        }

        #region ITrlType Members

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Keys "2" and "3" match the positions of the owner and CreationDate columns in the
        /// listing query.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> lst = new List<TrlExtraColumn>
                                               {
                                                   new SimpleExtraColumn(Global.GetString("Owner"), "2", true),
                                                   new SimpleExtraColumn(Global.GetString("CreationDate"), "3", false) 
                                               };
                return lst;
            }
        }

        #endregion

        public bool Sources
        {
            get { return true; }
        }

        public string Caption
        {
            get { return Name; }
        }

        public string DeeperTrlLocation
        {
            get { return null; }
        }
    }
}
