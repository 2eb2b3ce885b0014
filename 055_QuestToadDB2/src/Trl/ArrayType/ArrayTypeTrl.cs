/*
 * Represents one array type node. It marks types in system schemas as system objects, offers
 * properties, dependencies and script history as children, and supplies drop SQL and dependency
 * lists. Property and drop handling are shared with distinct types, while dependency lists come
 * from a fresh ArrayTypeDependencyTrl built on the same location each time.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Archive;
using Quest.Toad.DB2.Trl.Security.Authorizations;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.DropObjects;

namespace Quest.Toad.DB2.Trl.ArrayType
{
    public sealed class ArrayTypeTrl : DB2ObjectTrl, ITrlDrop, ITrlDropOption, ITrlSource, ITrlDependencies
    {
        public ArrayTypeTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 733;

            // Any schema in the system schema set makes the node a system object.
            if (SchemaTrl.SystemSchemas.Contains(Parser.Schema))
            {
                SystemObject = true;
            }
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection childs = new TrlCollection();
            childs.Add(new DistinctTypePropertyTrl(Location + "//PROPERTIES", Connection));
            childs.Add(new ArrayTypeDependencyTrl(Location + "/DEPENDENCY", Connection));
            childs.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

            return childs;
        }

        public override string Module
        {
            // The first extra location segment names the module; when there are no extras, null is
            // returned.
            get { return !Parser.HasExtra() ? null : Parser.Extra[0]; }
        }

        // INTERFACE ITrlDrop
        public string GetDropSql(object options)
        {
            // The distinct type code builds the drop SQL from this node and the chosen options.
            return DistinctTypeTrl.GetDropSql(this, options);
        }
        // The ArrayType drop options
        public object DropOptions { get { return new RestrictDropOption(); } }

        // INTERFACE ITrlDropOption
        object ITrlDropOption.GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }

        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        //ITrlDependencies

        public TrlCollection GetDependUses()
        {
            // A new dependency node is made on each call; nothing is cached between calls.
            return new ArrayTypeDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new ArrayTypeDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }
    } 
}
