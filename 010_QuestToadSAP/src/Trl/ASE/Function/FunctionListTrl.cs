/*
 * Lists the scalar functions of an ASE database and makes a FunctionTrl for each result row. Init
 * registers the query on CommonSql.ListFunctions, and the constructor selects it, so Init must run
 * first. Each row supplies the name, owner and object id. These go into a FunctionData that
 * travels with the child node, which is how the child later knows its id without another query.
 */
#region


using System;
using System.Collections.Generic;
using Quest.Toad.Cache;
using Quest.Toad.Cache.SAP.ASE;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.FastData;
#endregion

//Sybase: Stored procedures, functions

namespace Quest.Toad.SAP.Trl.ASE.Function
{
    /// <summary>
    /// Holds the function's name, owner and object id as they were read from the list query.
    /// </summary>
    public class FunctionData
    {
        public int ID { get; set; }

        public string Owner { get; set; }

        public string FunctionName { get; set; }
    }

    public sealed class FunctionListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable, ITrlListSource
    {
        private readonly string _database;

        public FunctionListTrl(string database, IConnection conn)
          : base(TrlStrings.CreateNewStringTrl(typeof(FunctionListTrl), database, null, null, null,conn),conn)
        {
            _database = database;
            Sql = CommonSql.ListFunctions;
        }

        /// <summary>
        /// Reads the name from column 0 and the owner from column 1, using an empty string when
        /// either is null, and reads the id from the "id" column. If int.TryParse fails, id stays
        /// 0.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string name = string.Empty;
            string owner = string.Empty;
            if (row[0] != null) {
                name = row[0].ToString();
            }
            if (row[1] != null) {
                owner = row[1].ToString();
            }

            int id = 0;
            int.TryParse(row["id"].ToString(), out id);

            FunctionData data = new FunctionData() {FunctionName = name, Owner = owner, ID = id};

            FunctionTrl trl = new FunctionTrl(_database, name, owner, data, Connection);
            // The constructor already takes this same FunctionData object, so setting FunctionID
            // writes the id into it again.
            trl.FunctionID = id;
            return trl;
        }

        public static void Init()
        {
            // Only rows with type 'SF' are listed. The column order is name, owner, crdate, id,
            // which matches CreateTrl and the extra column indexes "1" and "2".
            CommonSql.ListFunctions.Add("select so.name, su.name 'owner',so.crdate,so.id FROM sysobjects so, sysusers su WHERE so.uid = su.uid and so.type = 'SF' order by so.name asc", "ASE","11.0.0");
        }


        #region ITrlImages Members

        public int ImageIndex
        {
            get { return 87; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #region ITrl Members

        public override String Description
        {
            get { return Global.GetString("List of Functions"); }
        }

        public override String Name
        {
            get { return Global.GetString("Functions"); }
        }

        #endregion

        public bool InSchema { get { return true; } }

        public string ParentDescription { get { return null; } }
        public string SubFolder { get { return null; } }

        #region Overrides of FastSqlTrl

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        #endregion

        #region ITrlExtraColumnsAvailable Members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> extraColumns = new List<TrlExtraColumn> {
                              new SimpleExtraColumn(Global.GetString("Owner"), "1", true),
                              new SimpleExtraColumn(Global.GetString("CreationDate"), "2", false),
                            };
                return extraColumns;
            }
        }
        #endregion

        #region ITrlType Members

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

        #endregion
    }
}
