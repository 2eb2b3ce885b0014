/*
 * Presents one configurable schema tab for an ODBC connection: it fetches a schema table through
 * the native ODBC connection, caches it in memory and on disk, and shows it in either a property
 * card or a grid. BackgroundData runs the GetSchema query under the connection's lock and clears
 * the captions of hidden columns. GetCacheData and CacheData layer an in-memory cache over a
 * persistent cache keyed by Location, which InvalidateCache clears. Show chooses the control from
 * the definition's CardView flag, and the static Grid_ColumnsPopulated handler reorders and can
 * hide grid columns. GetTrls turns each cached row into a child item only when a creation callback
 * was supplied.
 */
using System;
using System.Data;

using DevExpress.XtraGrid.Columns;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using DovUserControl = Quest.Toad.Dov.DovUserControl;
using GridView = Quest.Toad.Dov.GridView;
using SimpleExtensible = Quest.Toad.ActionManagement.SimpleExtensible;
using Control = System.Windows.Forms.Control;
using Quest.Toad.Dov;

namespace Quest.Toad.Odbc.Scheme.BasicTab
{
    public class BasicOdbcTabTrl : BackgroundCachedTrl, ITrlShowExtended, ITrlSchemeDefinition, ITrlList
    {
        readonly BasicTabDefinition definition;
        readonly string schema;
        readonly CreateTrlCallback createTrlCallback;

        public BasicOdbcTabTrl(BasicTabDefinition definition, string location, IConnection connection)
            : this(definition, location, connection, null)
        {
        }

        public BasicOdbcTabTrl(BasicTabDefinition definition, string location, IConnection connection, CreateTrlCallback createtrlCallback)
            : base(location, connection)
        {
            this.definition = definition;
            // The GetSchema collection name is resolved once, here, from the definition's version
            // for this connection, and is kept in a readonly field.
            schema = definition.Definition.GetVersion(connection).SqlOrSchema;
            this.createTrlCallback = createtrlCallback;
            Name = definition.Name;
        }

        protected override object BackgroundData
        {
            get
            {
                DataTable schemaTable = new DataTable();

                // Uses the foreground connection and holds the lock on its sync object for both
                // queries; the finally block releases the lock and then hands the connection back,
                // even when the fallback query throws.
                NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Foreground);

                object syncobjectconnection = ((Quest.Toad.Db.Connection)Connection).SyncObject(conn);
                Lock.Acquire(syncobjectconnection);

                try
                {
                    try
                    {
                        // The first attempt puts the schema in the first restriction slot. A
                        // failure here is only logged and leaves the empty table, so the fallback
                        // below still runs.
                        schemaTable = conn.GetSchema(schema,
                            new string[3] { Parser.Schema, null, Parser.DatabaseObject });
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine(e.Message);
                    }

                    // Zero rows, whether from an exception or from no match, triggers a retry with
                    // the schema in the second restriction slot; errors from that retry propagate
                    // to the caller.
                    if (schemaTable.Rows.Count == 0)
                    {
                        schemaTable = conn.GetSchema(schema,
                            new string[3] { null, Parser.Schema, Parser.DatabaseObject });
                    }

                }
                finally
                {
                    Lock.Release(syncobjectconnection);
                    Connection.Release(conn);
                }

                // Hidden names missing from the result are skipped. Columns that are present keep
                // their data and only lose their caption.
                foreach (string col in definition.HiddenColumns)
                {
                    if (schemaTable.Columns.Contains(col))
                    {
                        schemaTable.Columns[col].Caption = null;
                    }
                }

                return new FastTable(schemaTable);
            }
        }

        public BaseTrlDefinition Definition
        {
            get { return definition; }
        }

        public virtual Control Show(Control previous)
        {
            if (definition.CardView)
            {
                // CheckControl may hand back previous. The extensible wrapper is created only for
                // a control other than previous, so reusing a control doesn't add a second
                // wrapper.
                BasePropertyViewControl control = BasePropertyViewControl.CheckControl(this, previous);
                control.Trl = this;
                if (control != previous)
                {
                    new SimpleExtensible(control, Connection);
                }
                return control;
            }
            else
            {
                BaseGridViewControl control = BaseGridViewControl.CheckControl(this, previous, createTrlCallback);
                if (control != previous)
                {
                    // The handler is subscribed only on a control other than previous, and before
                    // Trl is assigned, so repeated Show calls with the same control don't stack
                    // handlers.
                    control.Grid.ColumnsPopulated += new EventHandler(Grid_ColumnsPopulated);
                }
                control.Trl = this;
                if (control != previous)
                {
                    new SimpleExtensible(control, Connection);
                }
                return control;
            }
        }

        internal static void Grid_ColumnsPopulated(object sender, EventArgs e)
        {
            // Walks from the sender up through its parents to the first BaseGridViewControl and
            // returns after handling it. Nothing happens if no such control is found or if its Trl
            // carries no BasicTabDefinition.
            for (Control con = sender as Control; con != null; con = con.Parent)
            {
                BaseGridViewControl bgcCtrl = con as BaseGridViewControl;
                if (bgcCtrl != null)
                {
                    ITrlSchemeDefinition def = bgcCtrl.Trl as ITrlSchemeDefinition;
                    if (def != null)
                    {
                        BasicTabDefinition btdef = def.Definition as BasicTabDefinition;
                        if (btdef != null)
                        {
                            // Grid and card views keep separate counters because a name may exist
                            // in only one view. Example: ColumnOrder [B, X, A] with grid columns
                            // A, B, C gives B index 0 and A index 1, and X is skipped.
                            int pos = 0;
                            int cardpos = 0;
                            foreach (string colName in btdef.ColumnOrder)
                            {
                                GridColumn col = bgcCtrl.Grid.GridView.Columns.ColumnByFieldName(colName);
                                if (col != null)
                                {
                                    col.VisibleIndex = pos;
                                    pos++;
                                }
                                col = bgcCtrl.Grid.CardView.Columns.ColumnByFieldName(colName);
                                if (col != null)
                                {
                                    col.VisibleIndex = cardpos;
                                    cardpos++;
                                }
                            }

                            if (btdef.OnlyShowSpecifiedColumns)
                            {
                                // Hiding applies only when at least one listed name matched in
                                // either view, so a ColumnOrder that matches nothing leaves every
                                // column visible.
                                if (pos > 0 || cardpos > 0)
                                {
                                    foreach (GridColumn col in bgcCtrl.Grid.GridView.Columns)
                                    {
                                        if (!btdef.ColumnOrder.Contains(col.FieldName))
                                        {
                                            col.Visible = false;
                                        }
                                    }
                                    foreach (GridColumn col in bgcCtrl.Grid.CardView.Columns)
                                    {
                                        if (!btdef.ColumnOrder.Contains(col.FieldName))
                                        {
                                            col.Visible = false;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    return;
                }
            }

        }

        public Control Show()
        {
            return Show(null);
        }


        public TrlCollection GetTrls()
        {
            TrlCollection ret = new TrlCollection();
            // Without a callback, or when Data isn't a FastTable, the result is an empty
            // collection. Null results from the callback are dropped.
            if (null != createTrlCallback)
            {
                FastTable ft = Data as FastTable;
                if (null != ft)
                {
                    foreach (FastRow row in ft.Rows)
                    {
                        ITrl trl = createTrlCallback(this, row);
                        if (null != trl)
                        {
                            ret.Add(trl);
                        }
                    }
                }
            }
            return ret;
        }

        protected override object GetCacheData(bool filtered)
        {
            // Checks the in-memory cache first. On a miss, the persistent copy for this Location
            // is loaded and put into memory through base.CacheData, which bypasses this class's
            // override and so doesn't rewrite the file that was just read.
            object data = base.GetCacheData(filtered);
            if (null == data)
            {
                data = GetPersistentData(this);
                if (null != data)
                {
                    base.CacheData(data);
                }
            }
            return data;
        }

        public override void CacheData(object data)
        {
            base.CacheData(data);
            // Writes to both caches. A null value updates only the in-memory one, since
            // CachePersistentData ignores null.
            CachePersistentData(this, data);
        }

        internal static void CachePersistentData(ITrl trl, object data)
        {
            if (null == data)
            {
                return;
            }
            Quest.Toad.Cache.OdbcPersistentCache.CachePersistentData(trl.Location, data);
        }

        internal static object GetPersistentData(ITrl trl)
        {
            return Quest.Toad.Cache.OdbcPersistentCache.GetPersistentData(trl.Location);
        }

        public override void InvalidateCache()
        {
            // The file is deleted before the in-memory cache is cleared, so a following
            // GetCacheData miss can't reload the old data from disk.
            OdbcPersistentCache.DeleteCacheFile(Location);
            base.InvalidateCache();
        }
    }
}
