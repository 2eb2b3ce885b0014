/*
 * Shows PostgreSQL columns that are backed by a sequence under serial type names, in two column
 * views. SerialColumnListTrl runs PgSQLs.TableCheckForSerialType for the parsed schema and object.
 * It caches a map from column name to the value in the fourth result column. PgColumnListTrl swaps
 * matching ColumnTrl children for copies whose datatype has gone through GetSerialType.
 * PgColumnTabBackgroundData rewrites TYPE_NAME in the column tab's table the same way, then fills
 * REMARKS from comments read over a background ODBC connection.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

using Quest.Toad.Db;
using Quest.Toad.Odbc.Scheme;
using Quest.Toad.Odbc.Scheme.BasicTab;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Scheme.ColumnTab;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;

namespace Quest.Toad.Postgres.Trl.Columns {
    internal class PgColumnListTrl : ColumnListTrl
    {
        /// <summary>
        /// Child node whose cached map decides which columns get a serial type in GetTrls.
        /// </summary>
        private SerialColumnListTrl serialColumnList;

        public SerialColumnListTrl GetSerialColumnListTrl()
        {
            return serialColumnList;
        }

        public PgColumnListTrl( string trl, IConnection conn ) : base( trl, conn )
        {
            // The serial lookup lives at this list's location plus "SERIAL/" and uses the same
            // connection.
            serialColumnList = new SerialColumnListTrl(trl + "SERIAL/", conn);
            object data = serialColumnList.Data;
        }

		/// <summary>
		/// Starts from the base column children and keeps their order, changing only the datatype
		/// of columns found in the sequence map.
		/// </summary>
		public override TrlCollection GetTrls()
		{
            TrlCollection baseList = base.GetTrls();
            Dictionary<string, string> seqs = serialColumnList.GetSequences();
            var updatedList = new Dictionary<int, ColumnTrl>();
            // With a null or empty map the base list is returned unchanged.
            if( seqs != null && seqs.Count > 0 ) {
                for( int i = 0; i < baseList.Count; i++ )
                {
                    ITrl trl = baseList[i];
                    string name = trl.Name;
                    if ( seqs.Keys.Contains(name) )
                    {
                        // Children that are not ColumnTrl are left as they are, even when their
                        // name matches.
                        ColumnTrl colTrl = trl as ColumnTrl;
                        if ( colTrl != null )
                        {
                            int count = 0;
                            string type = GetSerialType(colTrl.Datatype);
                            ColumnTrl updatedTrl = colTrl.ChangeDataType( type );
                            updatedList.Add( i, updatedTrl );
                            if( ++count == seqs.Count ) break;
                        }
                    }
                }

                // Removing and inserting at the same index keeps each column in its place; for
                // example, an int4 child "id" at index 3 is replaced at index 3 by a copy typed
                // serial.
                foreach( KeyValuePair<int, ColumnTrl> update in updatedList ) 
                {
                    baseList.RemoveAt(update.Key);
                    baseList.Insert(update.Key, update.Value);
                }
            }
            return baseList;
		}

        /// <summary>
        /// Maps the internal integer type names to their serial aliases: "int2" to "smallserial",
        /// "int4" to "serial", "int8" to "bigserial". Any other string, such as "text", is returned
        /// as given.
        /// </summary>
        public static string GetSerialType(string type)
        {
            var dbType = type; 
            switch(type)
            {
                case "int2":
                    dbType = "smallserial";
                    break;
                case "int4":
                    dbType = "serial";
                    break;
                case "int8":
                    dbType = "bigserial";
                    break;
            }

            return dbType;
        }
	}

    internal class PgColumnTabBackgroundData : ColumnTabBackgroundData
    {
        private SerialColumnListTrl serialColumnList;

        public PgColumnTabBackgroundData( BasicTabDefinition definition, string location, Connection connection ) : base( definition, location, connection )
        {
            serialColumnList = new SerialColumnListTrl(TrlStrings.CreateNewStringTrl(typeof(ColumnTabBackgroundData), location + "SERIAL", null, null), connection);
        }

        public PgColumnTabBackgroundData( BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback ) : base( definition, location, connection, createtrlCallback )
        {

            serialColumnList = new SerialColumnListTrl(TrlStrings.CreateNewStringTrl(typeof(ColumnTabBackgroundData), location + "SERIAL/", null, null), connection);
        }

        /// <summary>
        /// Post-processes the base tab data. Data that is not a FastTable is returned untouched.
        /// </summary>
        protected override object BackgroundData
        {
            get
            {
                var data = base.BackgroundData;
                var table = data as FastData.FastTable;

                if (table != null)
                {
                    Dictionary<string, string> colComments = GetColumnComments();
                    var seqs = serialColumnList.GetSequences();
                    if (seqs != null && seqs.Count > 0)
                    {
                        int count = 0;
                        foreach (var row in table.Rows)
                        {
                            string name = row["COLUMN_NAME"].ToString();
                            if (seqs.Keys.Contains(name))
                            {
                                string type = PgColumnListTrl.GetSerialType(row["TYPE_NAME"].ToString());
                                row["TYPE_NAME"] = type;
                                // The scan stops once as many rows have matched as the map has
                                // entries; for example, with two serial columns it ends after the
                                // second match.
                                if (++count == seqs.Count) break;
                            }
                        }
                    }

                    foreach (var row in table.Rows)
                    {
                        string name = row["COLUMN_NAME"].ToString();
                        // Null or empty comments leave the REMARKS value from the base data in
                        // place.
                        if (colComments.ContainsKey(name) && !string.IsNullOrEmpty(colComments[name]))
                        {
                            row["REMARKS"] = colComments[name];
                        }
                    }
                    table.AcceptChanges();
                }

                return data;
            }
        }

        /// <summary>
        /// Returns a map from column name to column comment for the parsed table. Only ODBC Toad
        /// connections are queried; for any other connection the map comes back empty.
        /// </summary>
        private Dictionary<string, string> GetColumnComments()
        {
            string tblCmntQuery =
                @"select col_description((?)::regclass::oid, ordinal_position) as column_comment, column_name from information_schema.columns WHERE table_schema = ? and table_name = ? ";
            var comments = new Dictionary<string, string>();;
            
            // The background database is cast to NativeOdbcConnection and is released in the
            // finally block whether or not the query succeeds.
            if(this.Connection is Quest.Toad.Odbc.OdbcToadConnection)
            {
                var conn = (Quest.Toad.NativeOdbc.NativeOdbcConnection)this.Connection.Db(ConnectionType.Background);

                try
                {
                    string query = tblCmntQuery;
                    if (!string.IsNullOrEmpty(query))
                    {
                        using (System.Data.Common.DbCommand cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = query;

                            // The three parameters must be added in placeholder order: the name
                            // for the regclass cast, then the schema, then the table name.
                            var p = cmd.CreateParameter();
                            p.DbType = DbType.String;
                            // The first placeholder is cast to regclass, so it gets the name that
                            // CommonUtils.GetFullName builds from the schema and the object.
                            p.Value = CommonUtils.GetFullName(Parser.Schema, Parser.DatabaseObject);
                            cmd.Parameters.Add(p);

                            p = cmd.CreateParameter();
                            p.DbType = DbType.String;
                            p.Value = this.Parser.Schema;
                            cmd.Parameters.Add(p);

                            p = cmd.CreateParameter();
                            p.DbType = DbType.String;
                            p.Value = this.Parser.DatabaseObject;
                            cmd.Parameters.Add(p);

                            using (var r = cmd.ExecuteReader())
                            {
                                while (r.Read())
                                {
                                    // A NULL comment is stored as null, and BackgroundData then
                                    // skips that column.
                                    string comment = r.IsDBNull(0) ? null : r.GetString(0);
                                    string columnName = r.GetString(1);
                                    // A duplicate column name would make Add throw; the catch then
                                    // ends reading and keeps the entries added so far.
                                    comments.Add(columnName, comment);
                                }
                            }
                        }
                    }

                }
                catch (System.Exception exc)
                {
                    // Failures are only written to debug output. The caller gets whatever was read
                    // before the error.
                    NativeOdbc.Debug.WriteLine("Error fetching table comment:");
                    NativeOdbc.Debug.WriteLine(exc.Message);
                }
                finally
                {
                    this.Connection.Release(conn);
                }
            }
            return comments;
        }
    }

    internal class SerialColumnListTrl : Quest.Toad.Postgres.Trl.BaseTrls.PgBaseSqlTrl
    {
        /// <summary>
        /// Lazily built cache; it stays null until Data first returns non-null.
        /// </summary>
        private Dictionary<string, string> columnAndSequence;

        public SerialColumnListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            Sql = PgSQLs.TableCheckForSerialType;
            // The serial check query takes the schema and the object name, in that order.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject };
        }

        protected override void OnQueryDone(object sender)
        {
            FastData.FastTable table = FastTable;
            var q = table.Rows.Count;
        }

        /// <summary>
        /// Builds the map once, under a lock on this instance, so concurrent callers share one map.
        /// If Data is null, nothing is cached and null is returned, so a later call tries again.
        /// </summary>
        public Dictionary<string, string> GetSequences()
        {
            lock (this)
            {
                if (columnAndSequence != null)
                {
                    return columnAndSequence;
                }
                
                var data = Data;
                if (data != null)
                {
                    columnAndSequence = new Dictionary<string, string>();
                    foreach (var row in this.FastTable.Rows)
                    {
                        // The third result column is the key and the fourth the value. When a
                        // column name repeats, the first row wins.
                        var columnName = row[2].ToString();
                        if (columnAndSequence.ContainsKey(columnName) == false)
                        {
                            columnAndSequence.Add(columnName, row[3].ToString());
                        }
                    }
                }
            }
            return columnAndSequence;
        }
    }
}
