/*
 * Represents one saved query in the object tree. It exposes three children, the column list, the
 * data and the info, at this location plus /COLUMNS, /DATA and /INFO. Drop and rename produce two
 * statements each, acting on the column table first and then the query table, with single quotes
 * doubled in every literal. The query's statement text is lazy: it is set by the list or by a
 * renamed copy, or else fetched with sql on first read.
 */
using System;
using System.Data;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Comparer;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.CloudDB.DatabaseObject;
using System.Text;

namespace Quest.Toad.CloudDB.Trl.SSAS.Queries
{
    internal class SSASQueryTrl : ObjectTrl, ITrlColumnList, ITrlDrop, ITrlComment, ITrlRename {
        /// <summary>
        /// Placeholders bind schema first, then the query name.
        /// </summary>
        private readonly string sql =
            @"select Sql_Statement 
          from _TOADLS.STOREDQUERYTABLE 
          where Database_Name = ? and
            Query_Name = ? ;";

        private string comment;
        private string cubeName;
        private string originalSql;

        public SSASQueryTrl(string location, IConnection conn) : base (location, conn) {
            // Name and Description both come from the parser's database object, the last part of
            // the location.
            Description = Global.GetString("Query {0}", Parser.DatabaseObject);
            Name = Parser.DatabaseObject;
        }

        public override int ImageIndex
        {
            get
            {
                return (int) ObjectImage.MSASQuery;
            }
        }

        #region ITrl Children
        
        /// <summary>
        /// New child objects are built on every call; reading OriginalSql for the data child can
        /// start a database lookup.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection trls = new TrlCollection();
            trls.Add(new SSASQueryColumnListTrl(Location + "/COLUMNS", Connection));
            SSASQueryDataTrl dataTrl = new SSASQueryDataTrl(Location + "/DATA", Connection);
            dataTrl.SelectStatement = OriginalSql;
            trls.Add(dataTrl);
            trls.Add(new SSASQueryInfoTrl(Location + "/INFO", Connection));
            return trls;
        }
        #endregion

        #region ITrlComment Members
        public string Comment
        {
            get { return comment; }
        }

        /// <summary>
        /// An empty Comment, including a DBNull value whose ToString is empty, falls back to
        /// Description.
        /// </summary>
        internal void SetComment(FastRow row)
        {
            if (!string.IsNullOrEmpty(row["Comment"].ToString()))
            {
                comment = row["Comment"].ToString();
            }
            else
            {
                comment = Description;
            }
        }

        /// <summary>
        /// An empty cube name leaves the previous value in place.
        /// </summary>
        internal void SetCubeName(FastRow row)
        {
            if (!string.IsNullOrEmpty(row["Cube_Name"].ToString()))
            {
                cubeName = row["Cube_Name"].ToString();
            }
        }
        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// Builds a fresh column list at the /COLUMNS location and returns whatever its GetTrls
        /// yields.
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
            TrlCollection trls =
              new SSASQueryColumnListTrl(Location + "/COLUMNS", Connection).GetTrls();
            return trls;
        }

        /// <summary>
        /// Deletes the column rows before the query row; a quote inside a name is doubled, so it's
        /// becomes it''s. options is not used.
        /// </summary>
        public string GetDropSql(object options)
        {
            StringBuilder dropSql = new StringBuilder();
            dropSql.AppendLine(string.Format(@"delete from  _TOADLS.STOREDQUERYCOLUMNSTABLE  where 
            Database_Name = '{0}' and Query_Name = '{1}' ;",
Parser.Schema.Replace("'", "''"), Parser.DatabaseObject.Replace("'", "''")));
            dropSql.AppendLine(string.Format(@"delete from  _TOADLS.STOREDQUERYTABLE  where 
            Database_Name = '{0}' and Query_Name = '{1}' ;",
Parser.Schema.Replace("'", "''"), Parser.DatabaseObject.Replace("'", "''")));
            return dropSql.ToString();
        }
        #endregion

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #region ITrlRename Members

        /// <summary>
        /// Both updates match on the old name and set the new one, column table first; a null
        /// newName becomes an empty string.
        /// </summary>
        public string GetRenameSQL(string newName)
        {
            string schema = Parser.Schema.Replace("'", "''");
            string oldName = Parser.DatabaseObject.Replace("'", "''");
            string quotedNewName = (newName ?? string.Empty).Replace("'", "''");
            StringBuilder renameSql = new StringBuilder();
            renameSql.AppendLine(string.Format(@"update   _TOADLS.STOREDQUERYCOLUMNSTABLE  set Query_Name = '{2}'
            where Database_Name = '{0}' and Query_Name = '{1}' ;", schema, oldName, quotedNewName));
            renameSql.AppendLine(string.Format(@"update   _TOADLS.STOREDQUERYTABLE set Query_Name = '{2}' 
            where Database_Name = '{0}' and Query_Name = '{1}' ;", schema, oldName, quotedNewName));
      
            return renameSql.ToString();
        }

        /// <summary>
        /// The parser copies this location and only the object name changes; OriginalSql is carried
        /// over, but comment and cube name are not.
        /// </summary>
        public ITrl GetRenamedTrl(string newName)
        {
            TrlParser parser = new TrlParser(this);
            parser.DatabaseObject = newName;
            SSASQueryTrl tableTrl = new SSASQueryTrl(parser.Trl, Connection);
            tableTrl.OriginalSql = OriginalSql;
            return tableTrl;
        }

        #endregion

        #region OriginalSql

        /// <summary>
        /// Null means not loaded yet; if the lookup finds no row the value stays null and the
        /// lookup runs again on the next read.
        /// </summary>
        public String OriginalSql
        {
            get
            {
                if (originalSql == null)
                {
                    originalSql = GetOriginalSql();
                }
                 return originalSql;
            }

            set
            {
                originalSql = value;
            }
        }

        private string GetOriginalSql()
        {
            string result = null;
            object[] p = { Parser.Schema, Parser.DatabaseObject };
            // The cast to the concrete Connection gives access to Query; the using block disposes
            // the reader.
            Quest.Toad.Db.Connection conn = Connection as Quest.Toad.Db.Connection;
            using (ProxyDataReader reader = conn.Query(sql, p))
            {
                // If several rows match, the statement from the last one read is kept.
                while (reader.Read())
                {
                    result = reader.GetString(0);
                }
            }
            return result;
        }
        #endregion
  }
}
