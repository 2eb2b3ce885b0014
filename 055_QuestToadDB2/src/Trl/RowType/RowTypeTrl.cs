/*
 * Represents one row type in the object tree. It sets its image, flags types in system schemas as
 * system objects, and builds the Properties, Fields, Dependency and script history child nodes.
 * Drop SQL is delegated to DistinctTypeTrl. Both dependency directions are answered by a new
 * RowTypeDependencyTrl created on each call.
 */
using System;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.Util;
using Quest.Toad.Trl;


namespace Quest.Toad.DB2.Trl.RowType
{
    public class RowTypeTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlDependencies, ITrlDropOption
    {
        public RowTypeTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 707;
            // A schema listed in SchemaTrl.SystemSchemas marks the type as a system object.
            if (SchemaTrl.SystemSchemas.Contains(Parser.Schema))
            {
                SystemObject = true;
            }
        }

        public override string Module
        {
            get
            {
                // Returns null when the path has no extra part; otherwise the first extra part is
                // the module name.
                if (!Parser.HasExtra())
                    return null;
                else
                    return Parser.Extra[0];
            }
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection collection = new TrlCollection();
            collection.Add(new RowTypePropertyTrl(this.Location + "/PROPERTIES", this.Connection));
            collection.Add(new RowTypeFieldTrl(this.Location + "/FIELDS", this.Connection));
            collection.Add(new RowTypeDependencyTrl(this.Location + "/DEPENDENCY", this.Connection));
            // The script history node is built from this node's location, not from a child path.
            collection.Add(DB2ScriptTrl.GetScriptHistoryTrl(this.Location,this.Connection));
            return collection;
        }

        public string GetDropSql(object options)
        {
            return DistinctTypeTrl.GetDropSql(this, options);
        }

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        public TrlCollection GetDependUses()
        {
            RowTypeDependencyTrl depTrl = new RowTypeDependencyTrl(this.Location + "/DEPENDENCY", this.Connection);
            return depTrl.GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            RowTypeDependencyTrl depTrl = new RowTypeDependencyTrl(this.Location + "/DEPENDENCY", this.Connection);
            return depTrl.GetDependUsedBy();
        }

        public object DropOptions
        {
            // No drop options are defined, so both drop-option properties return null.
            get { return null; }
        }

        public object GenerateSqlDropOptions
        {
            get { return this.DropOptions; }
        }
    }
}
