/*
 * Represents one DB2 cursor type in the object tree, flagged as a system object when its schema is
 * a system schema. Its children are a properties node, a dependency node and a script history
 * node. Drop SQL comes from DistinctTypeTrl's builder. Dependency lists come from a
 * CursorTypeDependencyTrl built on the same location.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.DistinctType;

namespace Quest.Toad.DB2.Trl.CursorType
{
    public sealed class CursorTypeTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlDependencies, ITrlDropOption
    {
        public CursorTypeTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 706;
            // Marks cursor types that live in a system schema.
            if (SchemaTrl.SystemSchemas.Contains(Parser.Schema))
                SystemObject = true;
        }

        #region override

        protected override internal TrlCollection CreateTlrCollection()
        {
            TrlCollection trls = new TrlCollection();
            trls.Add(new CursorTypePropertyTrl(Location + '/' + "/PROPERTIES", Connection));
            trls.Add(new CursorTypeDependencyTrl(Location + '/' + "DEPENDENCY", Connection));
            trls.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
            return trls;
        }

        public override string Module
        {
            get
            {
                // Returns null without an extra segment; otherwise the first extra segment names
                // the module.
                if (!Parser.HasExtra())
                    return null;
                return Parser.Extra[0];
            }
        }

        /// <summary>
        /// Drop Script
        /// </summary>
        /// <param name="options">advance drop options</param>
        public string GetDropSql(object options)
        {
            // Reuses the distinct-type drop builder, passing this node and the options through
            // unchanged.
            return DistinctTypeTrl.GetDropSql(this, options);
        }
        #endregion

        #region Protected

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }
        #endregion

        // Construct collections of dependency trls
        public TrlCollection GetDependUses()
        {
            // A new dependency node is built on each call, so nothing is cached between calls.
            return new CursorTypeDependencyTrl(Location + '/' + "DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new CursorTypeDependencyTrl(Location + '/' + "DEPENDENCY", Connection).GetDependUsedBy();
        }

        public object DropOptions
        {
            // There are no drop options, and GenerateSqlDropOptions returns the same null.
            get { return null; }
        }

        public object GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }
    }
}
