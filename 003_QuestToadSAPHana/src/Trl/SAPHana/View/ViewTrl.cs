/*
 * Represents one view for browsing and scripting. ViewData carries the row values read by
 * ViewListTrl, and ViewTrl builds its child tabs, drop SQL, dependency lists and DDL source from
 * them. GetTrlSource chooses how the source is obtained. Column views, and any regular view built
 * without ViewData, ask the server through SYS.GET_OBJECT_DEFINITION. Regular views that do have
 * data are rebuilt through SAPHanaSqlBuilder.CreateView, using the view's current column names.
 */
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;

namespace Quest.Toad.SAPHana.Trl.SAPHana.View
{
    // ReSharper disable once UnusedMember.Global
    public class ViewData
    {
        public int ViewID { get; set; }
        public string ViewType { get; set; }
        public string ViewName { get; set; }
        public string SchemaName { get; set; }
        public string ViewBody { get; set; }

        public bool WithStructuredPrivileges { get; set; } 
        public bool HasCache { get; set; } 
        /// <summary>
        /// Set to -1 by ViewListTrl when no retention value was read.
        /// </summary>
        public int CacheRetention { get; set; } 
        public string CacheFilter { get; set; }
    }

    // ReSharper disable once UnusedMember.Global
    public sealed class ViewTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable, ITrlColumnList, ITrlDependencies
    {
        private ViewData m_Data;
        public ViewTrl(string schema, string name, string owner, object data, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ViewTrl), schema, name, owner, data, conn), conn)
        {
            Name = name;
            // The cast throws InvalidCastException for data of any other type. Null stays null, as
            // it does from GetObjectTrl, and that sends GetRegularViewSource down the server path.
            m_Data = (ViewData)data;
        }

        public ViewData ViewData
        {
            get { return m_Data; }
        }

        public bool Is_Column_View { get; set; }

        public override string Description
        {
            get
            {
                // For example, this gives "View - SALES_V" from the localized prefix and the
                // object name held in the trl string.
                return Global.GetString("View - ") + Parser.DatabaseObject;
            }
        }

        public override string SubFolder
        {
            get
            {
                if (SystemObject)
                    return Global.GetString("System Views");

                return null;
            }
        }

        public override int ImageIndex
        {
            get
            {
                if (Is_Column_View)
                    return (int)ToadImages.ColumnView;

                return (int)ToadImages.View;
            }
        }

        public string GetDropSql(object options)
        {
            SAPHanaSqlBuilder sqlBuilder = new SAPHanaSqlBuilder(Connection);
            sqlBuilder.Batch = false;
            sqlBuilder.DropView(this);
            return sqlBuilder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        public object Clone()
        {
            // The owner is read back from Parser.Extra[0]. The clone shares the same ViewData
            // object rather than copying it, and the column-view flag is copied across because the
            // constructor does not take it.
            return new ViewTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), m_Data, this.Connection)
            {
                Is_Column_View = this.Is_Column_View
            };
        }

        public override TrlCollection GetTrls()
        {
            // Inserting at an increasing index puts these tabs ahead of the base ones, in this
            // order. A regular view gets info, data, columns and dependencies at 0 to 3. A column
            // view skips the data tab, so its columns land at 1 and its dependencies at 2.
            int trlPosition = 0;

            TrlCollection trls = base.GetTrls();
            trls.Insert(trlPosition++, ViewInfoTab.CreateTrl(this, this.Connection));

            if (!(Is_Column_View))
                trls.Insert(trlPosition++, TableDataTab.CreateTrl(this.Location + "/DATA", this.Connection));

            trls.Insert(trlPosition++, (new ColumnListTrl(this, Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "VIEW", this.Connection, CommonSql.SqlListViewColumns)));
            trls.Insert(trlPosition++, new ViewDependencyTrl(this.Location + "/FULLDEPENDENCES", this.Connection) { ViewTrl = this });
            return trls;
        }

        public TrlCollection GetColumnTrls()
        {
            // Builds a new ColumnListTrl on each call and returns that list's children; nothing is
            // cached here.
            return (new ColumnListTrl(this, Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "VIEW", this.Connection, CommonSql.SqlListViewColumns).GetTrls());
        }

        public new static ViewTrl GetObjectTrl(IConnection conn, string schema, string name, string owner)
        {
            // Created with null data, so ViewData is null and the source comes from the server
            // definition.
            return new ViewTrl(schema, name, owner, null, conn);
        }

        public ObjectDependencyTrl DependUsesTrl
        {
            // Each property access creates a new ObjectDependencyTrl.
            get { return new ObjectDependencyTrl(this, this.Connection, ObjDependency.VIEW, DependencyType.DependUses); }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get { return new ObjectDependencyTrl(this, this.Connection, ObjDependency.VIEW, DependencyType.DependUsedBy); }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }

        protected override string GetTrlSource()
        {
            if (Is_Column_View)
                return GetColumViewSource();
            else
                return GetRegularViewSource();

        }

        private string GetRegularViewSource()
        {
            if (ViewData == null)
                return GetColumViewSource();

            string columnList = string.Empty;
            // Column names are joined with commas: columns A, B and C give "A,B,C,", and the
            // trailing comma is then removed to leave "A,B,C". With no columns the string stays
            // empty and nothing is removed.
            TrlCollection columns = GetColumnTrls();

            foreach (ITrl trl in columns)
            {
                columnList += trl.Name + ",";
            }

            if (columnList.IndexOf(",") != -1)
                columnList = columnList.Remove(columnList.Length - 1);
            
            SAPHanaSqlBuilder _builder = new SAPHanaSqlBuilder(Connection);
            _builder.Batch = false;
            // Needs ViewData; a ViewTrl built with null data takes its source from the server above.
            _builder.CreateView(ViewData.SchemaName, ViewData.ViewName, ViewData.ViewBody, columnList, ViewData, false,
                                    this.Connection.Version);

            return _builder.ToString();
        }

        private string GetColumViewSource()
        {
            string source = string.Empty;

            // Identifiers are quoted first when the scheme says they need it. EscapeLiteral then
            // doubles any single quotes so the values fit inside the quoted CALL arguments; for
            // example, the name O'X is sent as 'O''X'.
            string schemaName = (Connection.Scheme.NeedsQuoteInSql(Connection, Parser.Schema)
               ? Connection.Scheme.Quote(Connection, Parser.Schema, true)
               : Parser.Schema);

            string tableName = (Connection.Scheme.NeedsQuoteInSql(Connection, Name) ? Connection.Scheme.Quote(Connection, Name, true) : Name);
            try
            {
                using (IDataReader reader = Connection.Query(string.Format("CALL SYS.GET_OBJECT_DEFINITION('{0}', '{1}')",
                                        EscapeLiteral(schemaName), EscapeLiteral(tableName))))
                {

                    // Only the first row is read; if there is no row, the source stays empty.
                    if (reader.Read())
                    {
                        int sqlIndex = reader.GetOrdinal("OBJECT_CREATION_STATEMENT");
                        source = reader.GetString(sqlIndex);
                    }

                    reader.Close();
                }
            }
            catch
            {

            }

            // Any failure in the query or the read is swallowed, so callers get an empty string
            // rather than an exception.
            return source;
        }

        private static string EscapeLiteral(string value)
        {
            // Null passes through unchanged, and each ' becomes ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
