/*
 * Turns a single DDL statement string into one model node without a full load. ToNode builds a
 * throwaway CNS2Database whose root manager describes a file connection to a UDB 10.5 server with
 * the given current schema. It then runs the statement adapter matching the requested node type on
 * the script and returns the node it produced. The type parameter, not the statement text, decides
 * which adapter runs.
 */
using System.IO;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    public static class LoaderDDLExtensions
    {
        /// <summary>
        /// For example, "CREATE VIEW V AS SELECT 1 FROM T".ToNode&lt;CNS2View_UDB&gt;("S") runs
        /// CreateViewAdapter against a fresh database with current schema S. Types are matched
        /// exactly, so a subclass of a listed type, or any unlisted type, returns null.
        /// </summary>
        public static TICNSNode ToNode<TICNSNode>(this string script, string currentSchema = "")
          where TICNSNode : class, ICNSNode
        {
            var database = new CNS2Database();
            database.RootManager = CreateRootManager(currentSchema);
            database.OnCreated();

            // Only Database is set on the context. With CurrentSchema null,
            // ReaderContext.GuessSchema moves on to similar nodes, the parent schema and then the
            // connection parameters.
            var context = new ReaderContext { Database = database };

            if (typeof(TICNSNode) == typeof(CNS2Table_UDB))
            {
                // Each branch sets Script, calls ProcessStatement once, and casts the adapter's
                // Node to the requested type.
                var adapter = new CreateTableAdapter { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2View_UDB))
            {
                var adapter = new CreateViewAdapter { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2Index_UDB))
            {
                var adapter = new CreateIndexAdapter { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2DistinctType_UDB))
            {
                var adapter = new CreateDistinctTypeAdapter { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2ArrayType_UDB))
            {
                var adapter = new CreateArrayTypeAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2CursorType))
            {
                var adapter = new CreateCursorTypeAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2RowType))
            {
                var adapter = new CreateRowTypeAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2StructuredType_UDB))
            {
                var adapter = new CreateStructuredTypeAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2Trigger_UDB))
            {
                var adapter = new CreateTriggerAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2Tablespace_UDB))
            {
                var adapter = new CreateTablespaceAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2Schema))
            {
                var adapter = new CreateSchemaAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2Alias_UDB))
            {
                var adapter = new CreateAliasAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2Procedure_UDB))
            {
                var adapter = new CreateProcedureAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }
            if (typeof(TICNSNode) == typeof(CNS2Function_UDB))
            {
                var adapter = new CreateFunctionAdapter() { Context = context, Script = script };
                adapter.ProcessStatement();
                return adapter.Node as TICNSNode;
            }

            // No listed type matched, so this returns null.
            return default(TICNSNode);
        }

        /// <summary>
        /// Builds a root manager for a file connection under alias TEST, reported as a UDB server
        /// of version 10.5, so code that checks version or server type sees a fixed target. An
        /// empty currentSchema is passed through unchanged.
        /// </summary>
        private static CNS2RootManager CreateRootManager(string currentSchema = "")
        {
            var ser = new CNS2RootManager();
            var connOptions = new ConnectionOptions();
            connOptions.DBAlias = "TEST";
            connOptions.ConnectionType = ConnectionTypeInd.File;
            connOptions.CurrentSchema = currentSchema;
            ser.SetServerFirst(connOptions);
            var version = new CNSVersion(10, 5);
            ser.ServerFirst.Connection.ServerVersion = version;
            ((CNS2Connection)ser.ServerFirst.Connection).DB2ServerType = DBInd.UniversalDB;
            return ser;
        }
    }
}
