/*
 * Scripts CREATE TRANSFORM and DROP TRANSFORM ALL statements for a type's transform groups.
 * ScriptCreate groups the target's transform items by group name, orders each group by From, and
 * renders every item through its Script method. It passes a callback that swaps a routine ID for
 * the routine's real ID on the second node when the matching routine pair already exists there.
 * GetItems adds the pair's ReferencesTo list to the base items.
 */
using System;
using System.Collections;
using DorleRia.Schema.Common.PlInterfaces;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairTransform : CNS2TopPair<CNS2Transform_UDB, CNS2PairSchema>
    {

        /// <summary>
        /// Returns the SQL WITH clause for a function or method routine; any other routine type
        /// gives an empty string.
        /// </summary>
        private static string GetBaseTransformScript(CNS2Transform_UDB.TransformItem transItem, string sSchemaName)
        {
            switch (transItem.Routine.Type)
            {
                case SQLObject.Function_UDB:
                    return string.Format("SQL WITH FUNCTION {0}", transItem.Routine);
                case SQLObject.Method_UDB:
                    return string.Format("SQL WITH METHOD {0} FOR {1}", transItem.Routine, "sometype");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Block names under which the builder stores the sections of the CREATE statement.
        /// </summary>
        enum TrnsfrmBlock
        {
            Header,
            rnFrom,
            From,
            rnTo,
            To,
            End
        }

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var target = GetTarget(iSB.Direction);
            if (target == null)
            {
                return string.Empty;
            }

            //CREATE TRANSFORM FOR <type-name1>
            iSB.AppendFormat(TrnsfrmBlock.Header, "CREATE TRANSFORM FOR {0}", target.FullID);

            var parentPair = (CNS2PairDatabase)GetParent(SQLObject.Database);
            // Returns the second node's real full ID only when the routine is found on the first
            // node and its pair exists, is not marked WillCreated and has a second node. In every
            // other case, including a missing second database node, the ID is returned unchanged.
            Func<NodeId, NodeId> renameRoutines = delegate(NodeId id)
            {
                if (parentPair.NodeSecond == null)
                    return id;
                ICNSNode cnsFirstFound = parentPair.NodeFirst.FindNode(id);
                if (cnsFirstFound == null)
                    return id;
                ICNSPair iPair = parentPair.FindPair(cnsFirstFound.FullID);
                if (iPair == null || iPair.WillCreated)
                    return id;
                if (iPair.NodeSecond != null)
                    return iPair.NodeSecond.RealFullID;
                return id;
            };

            // Each group becomes one parenthesized list, with items joined by a comma and an
            // indented new line; a group G with two items gives "G (x," then a new line, then
            // "y)".
            foreach (var groupAll in target.Groups.GroupBy(o => o.GroupName))
            {
                var tGroup = groupAll
                    .OrderBy(g => g.From)
                    .Select(o => o.Script(renameRoutines)).ToArray();
                iSB.Append("\r\n    " + groupAll.Key + " (" + String.Join(",\r\n        ", tGroup) + ")");
            }
            iSB.Append(TrnsfrmBlock.End, StatementDelimiter);

            return iSB.BuiltScript;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var source = GetSource(iSB.Direction);
            if (source == null)
            {
                return string.Empty;
            }

            iSB.Append(string.Format("DROP TRANSFORM ALL FOR {0}", source.FullID));
            iSB.Append(StatementDelimiter);

            return iSB.BuiltScript;
        }

        public override ICNSItemsList GetItems()
        {
            var table = base.GetItems();
            ((IList)table).Add(this.ReferencesTo);
            return table;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Transform_UDB; }
        }
    }
}
