/*
 * Represents a structured type as a tree node with properties, attributes, dependencies, methods
 * and script history as children. Its drop statement comes from the shared logic in
 * DistinctTypeTrl, and the drop options it exposes are a TypeDropOption. Each call to a dependency
 * member builds a new dependency node under /DEPENDENCY and forwards to it.
 */
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.StructuredType
{
    public sealed class StructuredTypeTrl : DB2ObjectTrl, ITrlDrop, ITrlDropOption, ITrlSource, ITrlDependencies
    {
        public StructuredTypeTrl(string trl, Quest.Toad.Db.IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 231;
        }

        public override string Description
        {
            get
            {
                var p = new Quest.Toad.Trl.TrlParser(Location);
                // Formats the schema and object name parsed from Location into the caption text.
                return Quest.Toad.Util.Global.GetString("Structured type {0}.{1}", p.Schema, p.DatabaseObject);
            }
            // Assignments are ignored, so the text always comes from Location.
            set { }
        }

        protected internal override Quest.Toad.Trl.TrlCollection CreateTlrCollection()
        {
            return new Quest.Toad.Trl.TrlCollection(
                new StructuredTypePropertyTrl(Location + "/PROPERTIES", Connection),
                new StructuredTypeAttributeTrl(Location + "/ATTRIBUTE", Connection),
                new StructuredTypeDependencyTrl(Location + "/DEPENDENCY", Connection),
                new StructuredTypeMethodTrl(Location + "/METHOD", Connection),
                DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
                );
        }

        public string GetDropSql(object options)
        {
            return DistinctTypeTrl.GetDropSql(this, options);
        }

        object ITrlDropOption.DropOptions
        {
            // Returns a new TypeDropOption on each read, so changes made to one instance are not
            // seen by the next read.
            get { return new TypeDropOption(); }
        }

        object ITrlDropOption.GenerateSqlDropOptions
        {
            // Goes through the explicit interface property, so SQL generation also gets a new
            // options object.
            get { return ((ITrlDropOption)this).DropOptions; }
        }

        public TrlCollection GetDependUses()
        {
            return new StructuredTypeDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new StructuredTypeDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }
    }
}
