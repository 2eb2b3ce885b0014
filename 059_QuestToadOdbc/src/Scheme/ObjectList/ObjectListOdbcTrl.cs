/*
 * Lists database objects by fetching an ODBC schema collection in the background and turning each
 * returned row into an object TRL. BackgroundData fetches the DataTable under the connection's
 * sync lock. It retries with other restriction layouts when the call returns no rows or raises an
 * OdbcException. GetTrls walks Data and builds a child TRL per row through GetName, GetOwner and
 * the implementation's CreateObjectTrl. It drops system objects unless the connection options
 * include them, and GetFilteredTrls then applies a FilterInfo on top of that list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Runtime.InteropServices;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.Odbc.Scheme.ObjectList
{
    /// <summary>
    /// This class uses the GetSchema method to load lists of objects
    /// </summary>
    [ComVisible(false)]
    public class ObjectListOdbcTrl : BackgroundCachedTrl, ITrlImages, ITrlHasColumnList, ITrlListSource, ITrlType, ITrlList, ITrlFilter
    {
        private readonly ObjectListDefinition _definition;
        /// <summary>
        /// This is the collection name passed as the first argument of every GetSchema call. It is
        /// taken once, from the version the definition picks for this connection.
        /// </summary>
        private readonly string _schema;

        public ObjectListOdbcTrl(ObjectListDefinition definition, string trl, IConnection conn)
            : base(trl, conn)
        {
            _definition = definition;
            Name = definition.Description;
            // Name is the plain description. Description adds the path's schema when there is one,
            // formatted as description, a space, then the schema, for example "Tables dbo".
            if (Parser.Schema == null)
            {
                Description = definition.Description;
            }
            else
            {
                Description = Global.GetString("{0} {1}", definition.Description, Parser.Schema);
            }
            _schema = definition.Definition.GetVersion(conn).SqlOrSchema;
        }

        protected override object BackgroundData
        {
            get
            {
                DataTable data;
                TrlParser parser = new TrlParser(Location);
                // A background connection is taken and its sync object locked before any GetSchema
                // call. Both are released in the finally blocks on every path, including when a
                // fallback call in a catch block throws.
                OdbcConnection connection = (OdbcConnection)Connection.Db(ConnectionType.Background);
                object lockObj = ((Quest.Toad.Db.Connection)Connection).SyncObject(connection);
                Lock.Acquire(lockObj);
                // With InSchema, the path's schema is first passed as the first restriction value,
                // and an empty result retries it as the second value. An OdbcException tries the
                // second position, and if that also fails, the collection is fetched with no
                // restriction at all.
                if (InSchema)
                {
                    try
                    {
                        data = connection.GetSchema(_schema, new string[] { parser.Schema });
                        if (data.Rows.Count == 0)
                        {
                            data = connection.GetSchema(_schema, new string[] { null, parser.Schema });
                        }
                    }
                    catch (OdbcException)
                    {
                        try
                        {
                            data = connection.GetSchema(_schema, new string[] { null, parser.Schema });
                        }
                        catch (OdbcException)
                        {
                            data = connection.GetSchema(_schema);
                        }
                    }
                    finally
                    {
                        Lock.Release(lockObj);
                        Connection.Release(connection);
                    }
                }
                else
                {
                    // Outside a schema the whole collection is requested. An empty result or an
                    // OdbcException retries the call with a single null restriction value.
                    try
                    {
                        data = connection.GetSchema(_schema);
                        if (data.Rows.Count == 0)
                        {
                            data = connection.GetSchema(_schema, new string[] { null });
                        }
                    }
                    catch (OdbcException)
                    {
                        data = connection.GetSchema(_schema, new string[] { null });
                    }
                    finally
                    {
                        Lock.Release(lockObj);
                        Connection.Release(connection);
                    }
                }
                return data;
            }
        }

        public int ImageIndex
        {
            get
            {
                return _definition.ImageIndex;
            }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            // -1 means no state image is shown.
            get { return -1; }
        }

        public bool HasColumnList
        {
            get
            {
                // Reports a column list only when the definition has a column tab. Sources does
                // the same for the source tab, whose Id DeeperTrlLocation returns.
                return _definition.ColumnTab != null;
            }
        }

        public bool Sources
        {
            get
            {
                return _definition.SourceTab != null;
            }
        }

        public string Caption
        {
            get
            {
                return _definition.Name;
            }
        }

        public string DeeperTrlLocation
        {
            get
            {
                return _definition.SourceTab.Id;
            }
        }

        public bool InSchema
        {
            get
            {
                return _definition.InSchema;
            }
        }

        public string Schema
        {
            get
            {
                return _schema;
            }
        }

        public ObjectListDefinition Definition
        {
            get
            {
                return _definition;
            }
        }

        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        protected virtual string GetName(DataRow row)
        {
            // The configured name column is used when FindColumnString finds a value there.
            // Otherwise the value at column index 2 of the row is taken.
            string name = BaseTrlDefinition.FindColumnString(row, _definition.NameColumn);
            if (name != null)
            {
                return name;
            }
            else
            {
                return row[2].ToString();
            }
        }

        protected virtual string GetOwner(DataRow row)
        {
            // An owner equal to the path's schema is reported as null, so CreateTrl writes an
            // empty owner segment for it. Other owners pass through, and a null lookup result
            // stays null.
            string owner = BaseTrlDefinition.FindColumnString(row, _definition.OwnerColumn);
            if (owner != Parser.Schema)
            {
                return owner;
            }
            else
            {
                return null;
            }
        }

        protected virtual ITrl CreateTrl(DataRow row)
        {
            string name = GetName(row);
            string owner = GetOwner(row);
            // A row without a name yields no TRL, and GetTrls skips it.
            if (String.IsNullOrEmpty(name))
            {
                return null;
            }
            if (owner == null)
            {
                owner = String.Empty;
            }
            // The child path is Location, the encoded name and the encoded owner, joined by
            // slashes. For a row owned by the path's own schema, the owner segment is encoded from
            // an empty string.
            string trl = Location + "/" + TrlParser.Encode(name) + "/" + TrlParser.Encode(owner);
            ObjectTrl ret = _definition.ListImplementation.CreateObjectTrl(Connection, trl, _definition);
            // The cached comment is filled only when a comment column is configured.
            if (_definition.CommentColumn != null)
            {
                ret.CachedComment = BaseTrlDefinition.FindColumnString(row, _definition.CommentColumn);
            }
            // An explicit system-object column takes priority. Otherwise a TABLE_TYPE column, when
            // the result has one, is interpreted, so a value of "SYSTEM TABLE" marks a system
            // object. With neither column, the flag keeps the value ObjectTrl starts with.
            if (_definition.SystemObjectColumn != null)
            {
                ObjectListDefinition.SetSystemObject(ret, BaseTrlDefinition.FindColumnData(row, _definition.SystemObjectColumn));
            }
            else if (row.Table.Columns.Contains("TABLE_TYPE"))
            {
                ObjectListDefinition.SetSystemObject(ret, row["TABLE_TYPE"]);
            }
            return ret;
        }

        public virtual TrlCollection GetTrls()
        {
            TrlCollection ret = new TrlCollection();
            // Data that is not a DataTable, for example null, yields an empty collection.
            DataTable dataTable = Data as DataTable;
            if (dataTable != null)
            {
                // The connect options are cast to OdbcConnectMediator to read whether system
                // tables are included. When they are not, rows flagged as system objects are left
                // out.
                bool includeSystem = ((OdbcConnectMediator)Connection.ConnectOptions).IncludeSystemTables;
                foreach (DataRow row in ((DataTable)Data).Rows)
                {
                    ObjectTrl subTrl = CreateTrl(row) as ObjectTrl;
                    if (subTrl != null)
                    {
                        if (includeSystem || !subTrl.SystemObject)
                        {
                            ret.Add(subTrl);
                        }
                    }
                }
            }
            return ret;
        }

        public Type FilterInfoType
        {
            get { return typeof(SimpleFilterInfo); }
        }

        public virtual TrlCollection GetFilteredTrls(FilterInfo info)
        {
            // With null info, or info marked Unfiltered, the full list is returned.
            TrlCollection ret = GetTrls();
            if (info != null && !info.Unfiltered)
            {
                // Items are removed from ret inside the loop, so the loop enumerates an
                // IterIsolate over ret rather than ret itself.
                foreach (ITrl trl in new IterIsolate(ret))
                {
                    if (!info.IncludeTrl(trl))
                        ret.Remove(trl);
                }
            }
            return ret;
        }

        public TrlCollection GetFilteredTrls(FilterInfo info, int offset, int maxCount)
        {
            throw new NotImplementedException();
        }

        public int GetFilteredTrlCount(FilterInfo info)
        {
            throw new NotImplementedException();
        }
    }
}
