/*
 * Loads a DB2 alias node. ReadNodeId extends the base id with a one-letter code for the kind of
 * object the alias points at. FillNode resolves the target name as a table, module or sequence id.
 * Both read the FOR_OBJECT value attribute and pass "table" as its default.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
	public class CreateAliasAdapter : BaseStatementAdapter<CNS2Alias_UDB> 
	{
		protected void FillNode(CNS2Alias_UDB node)
        {
            if (node == null)
	        {
                throw new ArgumentNullException("node");
	        }

            var type = ParseInfo.SelectSingleItem("//ALIAS/FOR_OBJECT/@value").Value.WithDefault("table");
            NodeId target = null;
            // A "module" target resolves as a DB2 package; any type not listed logs a warning and
            // returns before Target is assigned.
            switch (type)
            {
                case "table":
                    target = ParseInfo.SelectSingleItem("//ALIAS/FOR_OBJECT/QNAME").ReadNodeId(SQLObject.DB2_TABLE);
                    break;
                case "module":
                    target = ParseInfo.SelectSingleItem("//ALIAS/FOR_OBJECT/QNAME").ReadNodeId(SQLObject.DB2_PACKAGE);
                    break;
                case "sequence":
                    target = ParseInfo.SelectSingleItem("//ALIAS/FOR_OBJECT/QNAME").ReadNodeId(SQLObject.DB2_SEQUENCE);
                    break;
                default:
                    Context.LoadLog.LogWarning(string.Format(@"Unsupported target object type ""{0}""", type));
                    return;
            }

            node.Target = target;
        }

        protected override void ProcessStatementImpl()
        {
            FillNode(Node);
        }

        public override SQLObject ReadSQLObjectType()
        {
            return SQLObject.DB2_ALIAS;
        }

        public override NodeId ReadNodeId()
        {
            var id = base.ReadNodeId();

            if (id != null)
            {
                var type = ReadAliasType();
                // The id is rebuilt with the same parent, name and type plus the alias code; an
                // alias for a sequence, for example, gets "S".
                id = NodeId.Create(id.Parent, id.Name, id.Type, type);
            }
            return id;
        }

        private string ReadAliasType()
        {
            var type = ParseInfo.SelectSingleItem("//ALIAS/FOR_OBJECT/@value").Value.WithDefault("table");
            // Unlike FillNode, this method does not report an unrecognized target type; it gives
            // it the table code "T".
            switch (type)
            {
                case "table":
                    return "T";
                case "module":
                    return "M";
                case "sequence":
                    return "S";
                default: return "T";
            }
        }
	}
}
