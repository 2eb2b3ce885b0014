/*
 * Builds DB2 LUW RUNSTATS script text for tables and indexes given as NodeId values. Each
 * single-object call creates its own scripter factory, adds and scripts the object's node, then
 * adds a second node for the same id and copies the first into it. It then hands the scripter's
 * full pair list to RunstatsLuwUtil for the final script. The batch overloads call the
 * single-object versions in sequence and join their outputs with no separator of their own.
 */
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuoteType = DorleRia.Schema.Common.PlInterfaces.QuotingTypeInd;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class StatisticsScriptGenerator
    {
        /// <summary>
        /// An empty sequence yields an empty string. Each id may name a table or an index, as
        /// checked per item by the single-object overload.
        /// </summary>
        public string GetRunstatsScriptTable(IEnumerable<NodeId> items)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in items)
            {
                sb.Append(GetRunstatsScriptTable(item));
            }
            return sb.ToString();
        }

        public string GetRunstatsScriptIndex(IEnumerable<IndexTableNodeId> indexes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var index in indexes)
            {
                sb.Append(GetRunstatsScriptIndex(index.IndexNodeId, index.TableNodeId));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Both ids are checked before any scripter work. A wrong object type throws
        /// ArgumentException whose message is the parameter name.
        /// </summary>
        public string GetRunstatsScriptIndex(NodeId indexNodeId, NodeId tableNodeId)
        {
            if (indexNodeId.Type != SQLObject.Index)
            {
                throw new ArgumentException("indexNodeId");
            }

            if (tableNodeId.Type != SQLObject.Table)
            {
                throw new ArgumentException("tableNodeId");
            }

            var factory = CreateDefaultScripterFactory();

            // The node is cast to CNS2Index_UDB so that its owning table can be set before
            // ScriptCreate runs.
            var theNode = factory.CreateAddNode(indexNodeId) as CNS2Index_UDB;
            theNode.Table = tableNodeId;
            factory.ScriptCreate(theNode);

            // A second node for the same index id, also bound to the table, takes the scripted
            // node's state through CopyTo before the full pair list is read.
            var targetNode = factory.CreateAddNode(indexNodeId) as CNS2Index_UDB;
            targetNode.Table = tableNodeId;
            theNode.CopyTo(targetNode);

            var pair = factory.Db2Scripter.GetRootPair();

            /* WORKAROUND using DorleRia.Schema.DB2.DBModel internals */
            var toRunstats = new DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions.RunstatsLuwUtil(factory.Db2Scripter.GetFullPairList());
            /* end of WORKAROUND */

            string script = toRunstats.GenerateFinalScript();
            return script;
        }

        /// <summary>
        /// Accepts an index or a table id. Any other type throws before a factory exists. Unlike
        /// the two-id overload, no owning table is set here.
        /// </summary>
        public string GetRunstatsScriptTable(NodeId nodeId)
        {
            if (nodeId.Type != SQLObject.Index && nodeId.Type != SQLObject.Table)
            {
                throw new ArgumentException("Unsuported object type for runstats.");
            }


            var factory = CreateDefaultScripterFactory();

            var theNode = factory.CreateAddNode(nodeId);
            factory.ScriptCreate(theNode);

            var targetNode = factory.CreateAddNode(nodeId);
            theNode.CopyTo(targetNode);

            var pair = factory.Db2Scripter.GetRootPair();

            /* WORKAROUND using DorleRia.Schema.DB2.DBModel internals */
            var toRunstats = new DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions.RunstatsLuwUtil(factory.Db2Scripter.GetFullPairList());
            /* end of WORKAROUND */

            string script = toRunstats.GenerateFinalScript();
            return script;
        }

        private DB2Scripter.Factory CreateDefaultScripterFactory()
        {
            return CreateScripterFactory(DBInd.LUW, new DorleRia.Schema.Common.Pl.CNSVersion(10, 0, 0),
                  DBInd.LUW, new DorleRia.Schema.Common.Pl.CNSVersion(10, 0, 0));
        }

        /// <summary>
        /// Sets ';' as the statement terminator and bracket quoting, and turns identifier quoting
        /// off on the DB2 scripter. The same ConnectionOptions instance is registered as both the
        /// first and the second server. Each server must be set before its Connection gets a
        /// version and a DB2 server type; CreateDefaultScripterFactory passes LUW 10.0.0 for both.
        /// </summary>
        private DB2Scripter.Factory CreateScripterFactory(DBInd sourceType, DorleRia.Schema.Common.Pl.CNSVersion sourceVersion,
            DBInd targetType, DorleRia.Schema.Common.Pl.CNSVersion targetVersion)
        {
            DB2Scripter.Factory factory = new DB2Scripter.Factory(false);

            factory.PLSettings.SetOption(ScripterOptionInd.STATEMENT_TERMINATOR_, ";");
            factory.PLSettings.SetOption(ScripterOptionInd.QUOTING_TYPE_, QuoteType.BRACKETS);
            factory.Db2Scripter.PLSettings.SetOption(PlOptionIdx.QuoteIdentifier, false);

            var ConnectionOptions1 = new ConnectionOptions()
            {
                DBAlias = "TEST",
                ConnectionType = ConnectionTypeInd.Standard,
                CurrentSchema = "SCHEMA1",
            };

            factory.Db2Scripter.SetServerFirst(ConnectionOptions1);
            factory.Db2Scripter.ServerFirst.Connection.ServerVersion = sourceVersion;

            ((CNS2Connection)(factory.Db2Scripter.ServerFirst.Connection)).DB2ServerType = sourceType;

            factory.Db2Scripter.SetServerSecond(ConnectionOptions1);
            factory.Db2Scripter.ServerSecond.Connection.ServerVersion = targetVersion;

            ((CNS2Connection)(factory.Db2Scripter.ServerSecond.Connection)).DB2ServerType = targetType;

            factory.IndDB = DBInd.LUW;
            return factory;
        }
    }
}
