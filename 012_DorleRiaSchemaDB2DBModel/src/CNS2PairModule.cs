/*
 * Models a DB2 module pair for comparison and DDL generation. The LUW class keeps seven child
 * collections in its CollectionPack: distinct, array, cursor and row types, variables, functions
 * and procedures. OnCreated creates them, and the typed properties expose them. Fill builds child
 * pairs from the nodes on both sides, leaves out nodes listed by the root manager's sync and
 * resolve lists, and Add files each pair under its item type. ScriptCreate writes the module, its
 * conditions, every child collection and its permissions in one script, while ScriptAlter only
 * reprints remarks.
 */
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

// This file contains pair classes for Modules. There are a few classes for:
// Module
namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Shared base that fixes the item type reported for module pairs.
    /// </summary>
    public abstract class CNS2PairModule : CNS2TopPair
    {
        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.PairModule;
            }
        }
    }


    public class CNS2PairModule_LUW : CNS2PairModule, IPairContainer
    {
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var nodeTarget = (CNS2Module_LUW) GetTarget(iSB.Direction);
            if (nodeTarget == null)
            {
                return string.Empty;
            }

            // When the builder allows it, CREATE OR REPLACE is used so the statement also applies
            // to an existing module; otherwise a plain CREATE MODULE is written.
            if (MeetsRequirementsForUsingCreateOrReplace(iSB))
            {
                iSB.AppendFormat("Header", "CREATE OR REPLACE MODULE {0}{1}", Quote(nodeTarget.FullID), StatementDelimiter);
            }
            else
            {
                iSB.AppendFormat("Header", "CREATE MODULE {0}{1}", Quote(nodeTarget.FullID), StatementDelimiter);
            }

            // Each condition of the target becomes its own ALTER MODULE statement, PUBLISH or ADD
            // according to its Published flag, and is appended right after the header.
            foreach (var condition in nodeTarget.Conditions)
            {
                var c = condition.Value;
                iSB.Append("Header", GetConditionCreateScript(Quote(nodeTarget.FullID), c.Published, Quote(c.Name), c.SqlState, StatementDelimiter));
            }

            // Children are scripted in a fixed order: the four kinds of data types, then
            // variables, then functions and procedures, so types are created before the variables
            // and routines that may use them.
            ScriptCreateCollection(iSB, SQLObject.DatatypesDistinct);
            ScriptCreateCollection(iSB, SQLObject.DatatypesArray);
            ScriptCreateCollection(iSB, SQLObject.DatatypesCursor);
            ScriptCreateCollection(iSB, SQLObject.DatatypesRow);
            ScriptCreateCollection(iSB, SQLObject.Variables);
            ScriptCreateCollection(iSB, SQLObject.UserDefinedFunction);
            ScriptCreateCollection(iSB, SQLObject.Procedure);

            // Permissions are left out when only tables are being generated.
            if (iSB.GenerationMode != ScriptGenerationMode.TableOnly)
            {
                ScriptPermissions(iSB, true, false);
            }

            if (!string.IsNullOrEmpty(nodeTarget.Comments))
            {
                iSB.Append(PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Only differing remarks are scripted here; conditions and child objects are not handled
        /// by this method.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if (NonEqualRemarks())
            {
                iSB.Append(PrintComment(iSB));
            }
            return iSB.BuiltScript;
        }

        /// <summary>
        /// Generated script for DROP CONDITION
        /// </summary>
        /// <param name="moduleFullName">fullname of a module</param>
        /// <param name="conditionName">name of the condition</param>
        /// <param name="statementDelimiter">;</param>
        public static string GetConditionDropScript(string moduleFullName, string conditionName, string statementDelimiter)
        {
            // Example: module "M1", condition "C1" and delimiter ";" give ALTER MODULE M1, a line
            // break with two spaces, then DROP CONDITION C1;.
            return string.Format("ALTER MODULE {0}\r\n  DROP CONDITION {1}{2}",
                moduleFullName,
                conditionName,
                statementDelimiter);
        }
        /// <summary>
        /// Generated script for ADD/PUBLISH [OR REPLACE] CONDITION
        /// </summary>
        /// <param name="moduleFullName">fullname of a module</param>
        /// <param name="publish">true - PUBLISH/;false - ADD</param>
        /// <param name="conditionName">Name</param>
        /// <param name="sqlState">SQLState</param>
        /// <param name="statementDelimiter">;</param>
        public static string GetConditionCreateScript(string moduleFullName, bool publish, string conditionName, string sqlState, string statementDelimiter)
        {

            // Example: M1, publish true, C1, sqlState 12345 and ";" yield ALTER MODULE M1, then
            // PUBLISH CONDITION C1 FOR SQLSTATE VALUE '12345'; on the next line.
            return string.Format("ALTER MODULE {0}\r\n  {1} CONDITION {2} FOR SQLSTATE VALUE '{3}'{4}",
                moduleFullName,
                publish ? "PUBLISH" : "ADD",
                conditionName,
                sqlState,
                statementDelimiter);
        }
        /// <summary>
        /// Variables
        /// </summary>
        public PairCollection Variables
        {
            get
            {
                // Like the other typed accessors, this creates the collection in the pack on first
                // use, under the same key that OnCreated prepares.
                return CollectionPack.GetOrCreate(SQLObject.Variables);
            }
        }

        /// <summary>
        /// DatatypesArray
        /// </summary>
        public PairCollection DatatypesArray
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.DatatypesArray);
            }
        }

        /// <summary>
        /// DatatypesDistinct
        /// </summary>
        public PairCollection DatatypesDistinct
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.DatatypesDistinct);
            }
        }

        /// <summary>
        /// DatatypesCursor
        /// </summary>
        public PairCollection DatatypesCursor
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.DatatypesCursor);
            }
        }

        /// <summary>
        /// DatatypesRow
        /// </summary>
        public PairCollection DatatypesRow
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.DatatypesRow);
            }
        }

        /// <summary>
        /// Functions
        /// </summary>
        public PairCollection Functions
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.UserDefinedFunction);
            }
        }

        /// <summary>
        /// Procedures
        /// </summary>
        public PairCollection Procedures
        {
            get
            {
                return CollectionPack.GetOrCreate(SQLObject.Procedure);
            }
        }


        public override void Fill()
        {
            base.Fill();

            // The database root pair serves as the factory for the new child pairs built below.
            CNS2RootManager rootManager = this.RootManager;

            var db = (CNS2PairDatabase) rootManager.GetRootPair();

            // A null sync list is treated as empty, and left-side nodes whose RealFullID appears
            // in it are skipped.
            IEnumerable<NodeId> queryPath = rootManager.SyncIdList ?? Enumerable.Empty<NodeId>();
            IEnumerable<ICNSNode> leftOnly = NodeFirst == null ? Enumerable.Empty<ICNSNode>() : NodeFirst.CollectionPack.Values.SelectMany(c => c).Where(n => !queryPath.Contains(n.RealFullID));

            // Right-side exclusions are the sync ids translated by Mapper.GetMappedOrEqual plus
            // the resolve list; a null resolve list adds nothing.
            IEnumerable<NodeId> rightExclude = queryPath.Select(id=>rootManager.Mapper.GetMappedOrEqual(id)).Concat(rootManager.ResolveList ?? Enumerable.Empty<NodeId>());
            // A missing side contributes no nodes.
            IEnumerable<ICNSNode> rightOnly = NodeSecond == null ? Enumerable.Empty<ICNSNode>() : NodeSecond.CollectionPack.Values.SelectMany(c => c).Where(n => !rightExclude.Contains(n.RealFullID));

            // Nodes are matched by FullID, and the database creates each pair object.
            IEnumerable<ICNSPair> collecteds = PairCollector.CollectPairs(leftOnly, rightOnly, o => o.FullID,
                (o1, o2) => db.NewPairNode(o1, o2));

            foreach (var pair in collecteds)
            {
                Add(pair);
            }
        }

        /// <summary>
        /// Creates all seven collections up front so Add finds a collection for each of these item
        /// types.
        /// </summary>
        public override void OnCreated()
        {
            base.OnCreated();
            CollectionPack.GetOrCreate(SQLObject.Variables);
            CollectionPack.GetOrCreate(SQLObject.DatatypesArray);
            CollectionPack.GetOrCreate(SQLObject.DatatypesDistinct);
            CollectionPack.GetOrCreate(SQLObject.DatatypesCursor);
            CollectionPack.GetOrCreate(SQLObject.DatatypesRow);
            CollectionPack.GetOrCreate(SQLObject.UserDefinedFunction);
            CollectionPack.GetOrCreate(SQLObject.Procedure);
        }

        public void Add(ICNSPair pair)
        {
            if (pair == null)
            {
                throw new System.ArgumentNullException("pair");
            }

            // The pair's ItemType picks the collection; if the pack gives null for it, the pair is
            // not added.
            PairCollection collection = CollectionPack[pair.ItemType];

            // Parent is set before insertion, so it already points here even when the insert below
            // fails.
            if (collection != null)
            {
                ((CNSPair) pair).Parent = this;
                // An ArgumentException from collection.Add is swallowed, so that pair is left out
                // of the collection without an error.
                try
                {
                    collection.Add(pair);
                }
                catch (System.ArgumentException) { }
            }
        }
    }
}
