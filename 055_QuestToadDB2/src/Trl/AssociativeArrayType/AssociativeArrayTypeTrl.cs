/*
 * Represents one associative array type and marks it as a system object when its schema is in
 * SchemaTrl.SystemSchemas. Its child nodes are properties, dependencies and script history. The
 * properties child, the drop SQL and the drop option come from the distinct type classes.
 * Dependency lookups build a fresh AssociativeArrayTypeDependencyTrl at the same /DEPENDENCY
 * location that the child uses.
 */
using System;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Parser;

namespace Quest.Toad.DB2.Trl.AssociativeArrayType {
    public sealed class AssociativeArrayTypeTrl : DB2ObjectTrl, ITrlDrop, ITrlDropOption, ITrlSource, ITrlDependencies {
        public AssociativeArrayTypeTrl(string trl, IConnection conn)
            : base(trl, conn) {
            ImageIndex = 734;
            if (DB2.Trl.Schema.SchemaTrl.SystemSchemas.Contains(Parser.Schema)) {
                // This is a system object.
                SystemObject = true;
            }
        }

        public override string Description {
            get {
                // Parses Location again on every read. The setter discards any value, so the text
                // always comes from the schema and the object name.
                TrlParser p = new TrlParser(Location);
                return string.Format(global::Quest.Toad.DB2.DB.DB2Captions.AssociativeArrayType_WithParam, p.Schema, p.DatabaseObject);
            }
            set {
            }
        }

        public override string Module {
            get {
                // Null when the location has no extra segments; otherwise the first extra segment.
                if (!Parser.HasExtra())
                    return null;
                return Parser.Extra[0];
            }
        }

        protected internal override TrlCollection CreateTlrCollection() {
            TrlCollection result = new TrlCollection();

            result.Add(new DB2.Trl.DistinctType.DistinctTypePropertyTrl(Location + "/PROPERTIES", Connection));
            result.Add(new AssociativeArrayTypeDependencyTrl(Location + "/DEPENDENCY", Connection));
            result.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

            return result;

        }

        public string GetDropSql(object options) {
            return DB2.Trl.DistinctType.DistinctTypeTrl.GetDropSql(this, options);
        }

        public object DropOptions {
            get {
                // A new RestrictDropOption is created on each read. The explicit interface
                // property below hands out the result of this property.
                return new DB2.Trl.DropObjects.RestrictDropOption();
            }
        }

        object ITrlDropOption.GenerateSqlDropOptions {
            get {
                return DropOptions;
            }
        }

        protected override object EncapsulateData(object data) {
            return new AccessObjectCache(this, data);
        }

        public TrlCollection GetDependUses() {
            // Each call builds its own dependency node instead of reusing the child from
            // CreateTlrCollection; GetDependUsedBy does the same.
            AssociativeArrayTypeDependencyTrl trl = new AssociativeArrayTypeDependencyTrl(Location + "/DEPENDENCY", Connection);
            return trl.GetDependUses();
        }

        public TrlCollection GetDependUsedBy() {
            AssociativeArrayTypeDependencyTrl trl = new AssociativeArrayTypeDependencyTrl(Location + "/DEPENDENCY", Connection);
            return trl.GetDependUsedBy();
        }
    }
}
